/*
 * A quick-phrase button that highlights its QuickChatSelect child while pressed and, when clicked,
 * sends its label text through FloatChatManager.setQuickChat three levels up.
 */
using UnityEngine;

public class FloatChatQuickMsg : MonoBehaviour {
	private UISprite bg;
	// Use this for initialization
	void Start () {
		bg = BGTools.FindChild(gameObject, "QuickChatSelect").GetComponent<UISprite>();
		bg.alpha = 0f;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		string text = GetComponentInChildren<UILabel>().Text;
		transform.parent.parent.parent.GetComponent<FloatChatManager>().setQuickChat(text);
	}
	
	void OnPress(bool pressed) {
		if(pressed) {
			bg.alpha = 1f;
		} else {
			bg.alpha = 0f;
		}
	}
}
