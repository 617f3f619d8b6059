/*
 * Update shows exactly one of lampList and jackpotList each frame, chosen by isCheckLamp, which
 * starts false so jackpots show first. The two handlers only set the flag when passed true, so a
 * false call leaves the current list showing.
 */
using UnityEngine;

public class BaccaratIPHONETabBtn : MonoBehaviour
{

    public GameObject lampList;
    public GameObject jackpotList;
    public UICheckbox lampCheckbox;
    public UICheckbox jackpotCheckbox;

    bool isCheckLamp = false;

    void Update()
    {
        if (isCheckLamp)
        {
            NGUITools.SetActive(lampList, true);
            NGUITools.SetActive(jackpotList, false);
        }
        else
        {
            NGUITools.SetActive(jackpotList, true);
            NGUITools.SetActive(lampList, false);
        }
    }

    void ShowLampList(bool isChecked)
    {
        if (isChecked)
        {
            isCheckLamp = true;
        }
    }

    void ShowJackpotList(bool isChecked)
    {
        if (isChecked)
        {
            isCheckLamp = false;
        }
    }
}
