/*
 * On release, passes this button's category index to typeClicked on the GameEmoManager of the
 * parent object, which Start looks up.
 */
using UnityEngine;

public class GameEmoTypeButton : MonoBehaviour 
{
    public delegate void Clicked(int index);
    public Clicked clicked;
    public int index = -1;

    void Start() 
    {
        clicked = gameObject.transform.parent.gameObject.GetComponent<GameEmoManager>().typeClicked;
    }

    void OnPress(bool pressed)
    {
        if (pressed)
            return;

        clicked(index);
    }
}
