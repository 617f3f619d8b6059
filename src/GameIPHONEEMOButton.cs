/*
 * On press release, passes this button's index to emoClicked of the GameEmoManager on the parent
 * object, bound once in Start.
 */
using UnityEngine;

public class GameIPHONEEMOButton : MonoBehaviour {

	public delegate void Clicked(int index);
	public Clicked clicked;
	public int index = -1;

	private void Start() {
		clicked = new Clicked(gameObject.transform.parent.gameObject.GetComponent<GameEmoManager>().emoClicked);
	}

	private void OnPress(bool pressed) {
		if (pressed) {
			return;
		}
		clicked(index);
	}

}
