/*
 * Click hides the parent object, and with it this button.
 */
using UnityEngine;

public class GameIPHONEEMOHideButton : MonoBehaviour {

	private void OnClick() {
		gameObject.transform.parent.gameObject.SetActive(false);
	}
}
