/*
 * Item button on a player card. On release it passes its index and its own x position to the
 * parent card's itemPressed; changeToDark disables it.
 */
using UnityEngine;

public class GameIPHONEPayItemButton : MonoBehaviour {

    public delegate void Clicked(int index, int toPos);

    private SocketHandler socketHandler;
    public Clicked clicked;
    public int currentIndex = -1;

	// Use this for initialization
	void Start () {
        GameObject playerInfoPanel = gameObject.transform.parent.gameObject;

        // The direct parent carries GameIPHONEPlayerInfoPanel, or the common card, which has its own itemPressed.
        GameIPHONEPlayerInfoPanel gamePanel = playerInfoPanel.GetComponent<GameIPHONEPlayerInfoPanel>();
        clicked = gamePanel != null ? new Clicked(gamePanel.itemPressed) : new Clicked(playerInfoPanel.GetComponent<CommonIPHONEPlayerInfoPanel>().itemPressed);
	}

    void OnPress(bool pressed)
    {
        if (pressed == true)
        {
            return;
        }
        // An index of -1 marks a dimmed or unassigned button, so the release is ignored.
        if (currentIndex == -1)
        {
            return;
        }
        // The x position becomes the target x of the card's arrow tween.
        clicked(currentIndex, (int)gameObject.transform.localPosition.x);
        
    }

    public void changeToDark()
    {
        currentIndex = -1;
        // Appends "_dark" to the current sprite name, so a second call would append it again.
        BGTools.FindChild(gameObject, "Background").GetComponent<UISprite>().spriteName = BGTools.FindChild(gameObject, "Background").GetComponent<UISprite>().spriteName + "_dark";
    }
}
