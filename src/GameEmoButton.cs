/*
 * Forwards a click, with this button's grid index, to emoClicked on the emoticon manager of the
 * panel found for the current platform; toDark appends "_d" to the background sprite name.
 */
using UnityEngine;

public class GameEmoButton : MonoBehaviour
{
    public delegate void Clicked(int index);
    public Clicked clicked;
    public int index = -1;

    void Start() 
    {
        if (Base.IOS_IPHONE)
        {
            clicked = GameObject.Find("EMOPanel").GetComponent<GameEmoManager>().emoClicked;
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            clicked = GameObject.Find("GameEmoChoosePanel").GetComponent<GameEmoManager>().emoClicked;
        }
    }

    void OnClick() 
    {
        if (clicked != null)
            clicked(index);
    }

    public void toDark()
    {
		BGTools.FindChild (this.gameObject, "Background").GetComponent<UISprite>().spriteName += "_d";
    }
}
