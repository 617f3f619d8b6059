/*
 * On release, sends a stand-up request over the socket and hides the parent object. The socket
 * handler is looked up once in Awake.
 */
using UnityEngine;

public class GameIPHONEStandupButton : MonoBehaviour {

    private SocketHandler socketHandler;
    public UISprite textSprite;

	// Use this for initialization
	void Awake () {
        socketHandler = ByteSocketHanler.onlyone.GetComponent<SocketHandler>();
	}

    void OnPress(bool pressed)
    {
        if (pressed == true)
        {
            return;
        }
        socketHandler.sendStandUp();
        gameObject.transform.parent.gameObject.SetActive(false); 
    }
}
