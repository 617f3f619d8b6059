/*
 * On release of a press, switches the chat input from private back to public chat: it clears both
 * child labels, restores the input's label and turns off private mode on the send button. In game
 * the object hides itself at start.
 */
using UnityEngine;

public class CearChatInput : MonoBehaviour {

    public GameObject chatInputGameObject;
	// Use this for initialization
	void Start () {
	    if(Global.isInGame()){
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnPress(bool pressed)
    {
        // Only the release acts; the press-down event returns at once.
        if (pressed == true)
        {
            return;
        }

        BGTools.FindChild(chatInputGameObject, "UISysFontLabel").GetComponent<UILabel>().text = string.Empty;
        BGTools.FindChild(chatInputGameObject, "NameFontLabel").GetComponent<UISysFontLabel>().Text = string.Empty;

        chatInputGameObject.GetComponent<UIInput>().mPosition = 9;
        chatInputGameObject.GetComponent<UIInput>().RestoreLabel();
        GameObject.Find("ChatSendButton").GetComponent<SendButtonScript>().IsPrivateChat = false;
		if(Global.isInGame()){
			GameObject.Find("Input").GetComponent<ChangeSend>().changeButton(false);
		}

    }
}
