/*
 * Click activates the emoticon panel and asks its GameEmoManager to show the buy button.
 */
using UnityEngine;

public class GameIPHONEEMOShowButton : MonoBehaviour {

	public GameObject EMOPanel;
	private void OnClick() {
		EMOPanel.SetActive(true);
		EMOPanel.GetComponent<GameEmoManager>().showBuyButton();
	}
}
