using UnityEngine;

public class LocalButtonClick : MonoBehaviour {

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
		// Acts only on release, so holding the button does nothing.
		if(pressed)
			return;
		FPAlertDialog.show(gameObject, null,FPAlertDialog.AlertStyle.Message,LangPack.getLang("comingsoon", string.Empty),true);
	}
}
