/*
 * Clicking moves the no-seat panel back to (0, 0, -180) and also clicks "closePopListButton".
 */
using UnityEngine;

public class GameNoSeatPlayerShowButton : MonoBehaviour {

    public GameObject noSeatPlayerPanel;

	// Use this for initialization
	void Start () {
	}

    public void OnClick()
    {
        noSeatPlayerPanel.transform.localPosition = new Vector3(0, 0, -180);
        GameObject.Find("closePopListButton").GetComponent<BaccaratIPHONEShowBoardButton>().OnClick();
    }
}
