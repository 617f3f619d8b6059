/*
 * At start, switches the UISprite to BLJ_Meizi, moves it to (0, 270, 0) and makes it
 * pixel-perfect.
 */
using UnityEngine;

public class BaccaratIPHONESamsungGirl : MonoBehaviour {

	// Use this for initialization
	void Start () {

        UISprite tmpSprite = gameObject.GetComponent<UISprite>();
        tmpSprite.spriteName = "BLJ_Meizi";
        transform.localPosition = new Vector3(0, 270, 0);
        tmpSprite.MakePixelPerfect();
	}
}
