/*
 * Click shows the button-set panel, then makes its stand-up button recheck whether the local
 * player is seated.
 */
using UnityEngine;

public class GameIPHONEBackButton : MonoBehaviour {

	public GameObject buttonSetPanel;
	private void OnClick() {
		buttonSetPanel.SetActive(true);
		BGTools.FindChild(buttonSetPanel, "standupButton").GetComponent<GameStandUpButton>().checkUserIsSitDown();
	}
}
