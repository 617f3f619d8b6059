using UnityEngine;

public class VerBundle : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Without a UILabel, a UISysFontLabel must be attached, or the else branch throws.
        if (GetComponent<UILabel>() != null)
        {
            GetComponent<UILabel>().Text = "Ver " + Configs.version;
        }
        else {
            GetComponent<UISysFontLabel>().Text = "PelteNo(開心牌九) 當前版本: " + Configs.version;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
