using UnityEngine;

public class ChangeFontSize : MonoBehaviour {
   
   public float sizeX;
   public float sizeY;
   
	// Use this for initialization
	void Start () {
        // Only English changes scale; a zero in either size falls back to 16x16.
        if (Localization.instance.currentLanguage == "English") {
            if (sizeX == 0 || sizeY == 0) {
                gameObject.transform.localScale = new Vector3(16, 16, 1);
            } else {
                gameObject.transform.localScale = new Vector3(sizeX, sizeY, 1);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
       
}
