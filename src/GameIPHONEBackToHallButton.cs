/*
 * Click opens the out panel at local z -230, then runs the pop-list close button's own click
 * handler.
 */
using UnityEngine;

public class GameIPHONEBackToHallButton : MonoBehaviour {

	public GameObject outPanel;
	public void OnClick() {
		outPanel.SetActive(true);
		outPanel.transform.localPosition = new Vector3(0, 0, -230);
		GameObject.Find("closePopListButton").GetComponent<BaccaratIPHONEShowBoardButton>().OnClick();
	}
}
