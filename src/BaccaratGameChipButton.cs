/*
 * Runs one chip-selection button. A click passes the button's index to
 * BaccaratChipManager.chipButtonClicked on InstancesInGame.objOnlyInGame, but only while clicking
 * is enabled. Enabling or disabling switches the UIButtonColor component on or off and shows or
 * hides the "Background" sprite through its alpha. setIndex sets both the index that clicks report
 * and the background sprite name, so it should be called before the button is used. The credit
 * label shows amounts shortened with K or M.
 */
using UnityEngine;

public class BaccaratGameChipButton: MonoBehaviour
{
    public delegate void Clicked(int index);
    public Clicked clicked;

    private int index = 0;
    private GameObject selectEffectObject;
    private bool isEnableClick = true;

    // Use this for initialization
    private void Start()
    {
        // The delegate is bound once here; OnClick binds it again if a click arrives before Start
        // or after the delegate was cleared.
        clicked = new Clicked(InstancesInGame.objOnlyInGame.GetComponent<BaccaratChipManager>().chipButtonClicked);
    }

    private void OnClick()
    {
        if(null == clicked)
        {
            clicked = new Clicked(InstancesInGame.objOnlyInGame.GetComponent<BaccaratChipManager>().chipButtonClicked);
        }

        // A disabled button swallows the click, so the chip manager never hears about it.
        if(isEnableClick)
        {
            clicked(index);
        }
    }

    public void setEnableClick(bool inIsEnableClick, bool isGaming = false)
    {
        isEnableClick = inIsEnableClick;
        if(inIsEnableClick)
        {
            enableClick();
        }
        else
        {
            disableClick(isGaming);
        }
    }

    public void showColor(bool isColor)
    {
        if(isColor)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void enableClick()
    {
        this.gameObject.GetComponent<UIButtonColor>().enabled = true;
        // An alpha of 1 shows the chip artwork; disableClick sets it to 0, so the chip is hidden
        // rather than greyed out.
        BGTools.FindChild(this.gameObject, "Background").GetComponent<UISprite>().alpha = 1.0f;
    }

    public void disableClick(bool isGaming = false)
    {
        this.gameObject.GetComponent<UIButtonColor>().enabled = false;
        BGTools.FindChild(this.gameObject, "Background").GetComponent<UISprite>().alpha = 0.0f;
    }

    public void showSelectEffect(bool isShow)
    {
        // The child is looked up again on every call instead of being cached.
        selectEffectObject = BGTools.FindChild(this.gameObject, "SelectStatus");
        selectEffectObject.GetComponent<GameChipSelectStatus>().setShow(isShow);
    }

    public void showChipCredit(long inCredit)
    {
        BGTools.FindChild(this.gameObject, "creditLabel").GetComponent<UILabel>().text = changeCoinNumerToKWM(inCredit);
    }

    public void setIndex(int inIndex)
    {
        this.index = inIndex;
        // Sprite names count from 1, so index 0 gives "gameScene_chip1_button" and index 4 gives
        // "gameScene_chip5_button".
        BGTools.FindChild(this.gameObject, "Background").GetComponent<UISprite>().spriteName = "gameScene_chip" + (index + 1) + "_button";
    }

    private string changeCoinNumerToKWM(long coin)
    {
        if (coin >= 1000 && coin < 10000)
        {
            // 2500 becomes "2.5K".
            return string.Empty + (float)coin / 1000.0f + "K";
        }
        else if (coin >= 10000 && coin < 1000000)
        {
            // 150000 becomes "150K"; this branch gives the same format as the one above.
            return string.Empty + (float)coin / 1000.0f + "K";
        }
        else if (coin >= 1000000)
        {
            // 2500000 becomes "2.5M"; the value is divided by 1000 twice.
            return string.Empty + (float)coin / 1000.0f / 1000.0f + "M";
        }
        else
        {
            // Amounts under 1000, including zero and negatives, are shown as plain digits.
            return string.Empty + coin;
        }
    }
}
