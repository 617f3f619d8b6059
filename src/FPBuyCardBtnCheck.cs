using UnityEngine;

public class FPBuyCardBtnCheck : MonoBehaviour {

	// Use this for initialization
    void Awake()
    {
            string mobileCardOPen = UserData.configs["MobileCardOpen"] as string;
            // The match is case-sensitive, and a match destroys the whole button object.
            if (mobileCardOPen.IndexOf("ANDROID") >= 0)
            {
                Destroy(this.gameObject);
            }
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
