using UnityEngine;

public class LoginCancel : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnPress(bool pressed)
	{
        // Cancel fires when the press is released, not when it goes down.
        if (pressed)
            return;

		LoginSceneManager.onlyone.cancelLogin();
	}
}
