/*
 * On release, forwards to the panel control button's click handler.
 */
using UnityEngine;

public class GameEmoTouch : MonoBehaviour 
{
    public GameEmoPanelControlButton button;

    void OnPress(bool pressed)
    {
        if (pressed)
            return;
        
        button.OnClick();
    }
}
