/*
 * Shows the end-of-round result cover for the four betting seats, and a separate prompt that
 * flashes the seat borders for a short time. AccountData carries each seat's win flag and
 * multiplier from GameAccountCoverManager; initBordersAndXSprites turns it into win or lose
 * borders and multiplier sprites. Both paths share SetBorderActive, so whichever runs last decides
 * which borders and multiplier objects are visible. borderShowDone is the name the manager's
 * fade-in tween calls on this cover when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One round's outcome per seat: a win flag and, for winning seats, the multiplier number used to
/// build a sprite name. bankerXNum is -1 when the banker multiplier must stay hidden.
/// </summary>
public class AccountData
{
    public bool eastWin;
    public bool sorthWin;
    public bool westWin;
    public bool northWin;

    /// <summary>
    /// Left at the default 0 for a seat that lost, because only winning seats are given a
    /// multiplier.
    /// </summary>
    public int eastXNum;
    public int sorthXNum;
    public int westXNum;
    public int northXNum;
    public int bankerXNum;

}

public class GameAccountCover : MonoBehaviour
{

    public GameObject eastBorder;
    public GameObject sorthBorder;
    public GameObject westBorder;
    public GameObject northBorder;

    public GameObject eastXSprite;
    public GameObject sorthXSprite;
    public GameObject westXSprite;
    public GameObject northXSprite;
    public GameObject bankerXSprite;

    /// <summary>
    /// Stops any running prompt before starting a new one, so a second call restarts the 3-second
    /// timer instead of running two coroutines that would hide the borders at different times.
    /// </summary>
    public void ShowBetPromotAni()
    {
        StopCoroutine("StartBetPromptAni");
        StartCoroutine("StartBetPromptAni");
    }

    /// <summary>
    /// Shows the four borders with the multiplier sprites hidden, pulses them with their TweenAlpha
    /// for 3 seconds, then stops the tween and hides the borders again.
    /// </summary>
    IEnumerator StartBetPromptAni()
    {
        SetBorderActive(true, false);
        SetBorderPromptColor();
        SetBorderTweenAlphaEnabled(true);
        yield return new WaitForSeconds(3f);
        SetBorderTweenAlphaEnabled(false);
        SetBorderActive(false, false);
    }

    /// <summary>
    /// isActive drives the four border objects and isAll drives the five multiplier objects, so the
    /// prompt can show borders alone while the result shows everything.
    /// </summary>
    void SetBorderActive(bool isActive, bool isAll)
    {
        eastBorder.SetActive(isActive);
        sorthBorder.SetActive(isActive);
        westBorder.SetActive(isActive);
        northBorder.SetActive(isActive);

        eastXSprite.SetActive(isAll);
        sorthXSprite.SetActive(isAll);
        westXSprite.SetActive(isAll);
        northXSprite.SetActive(isAll);
        bankerXSprite.SetActive(isAll);
    }

    void SetBorderPromptColor()
    {
        eastBorder.GetComponent<UISprite>().spriteName = "gameScene_win_border";
        sorthBorder.GetComponent<UISprite>().spriteName = "gameScene_win_border";
        westBorder.GetComponent<UISprite>().spriteName = "gameScene_win_border";
        northBorder.GetComponent<UISprite>().spriteName = "gameScene_win_border";
    }

    /// <summary>
    /// Every border needs a TweenAlpha component; GetComponent returns null without one and the
    /// assignment then throws.
    /// </summary>
    void SetBorderTweenAlphaEnabled(bool isEnable)
    {
        eastBorder.GetComponent<TweenAlpha>().enabled = isEnable;
        sorthBorder.GetComponent<TweenAlpha>().enabled = isEnable;
        westBorder.GetComponent<TweenAlpha>().enabled = isEnable;
        northBorder.GetComponent<TweenAlpha>().enabled = isEnable;
    }

    /// <summary>
    /// Activates every border and multiplier object, then controls each multiplier through its
    /// UISprite's enabled flag, so a losing seat's object stays active with its sprite hidden. The
    /// tweens are switched off in case the bet prompt was still running.
    /// </summary>
    public void initBordersAndXSprites(AccountData accountData)
    {
        SetBorderActive(true, true);
        SetBorderTweenAlphaEnabled(false);

        // A win uses the win border and a multiplier sprite built from the number, e.g. eastXNum 3
        // gives "gameScene_x3_normal"; a loss uses the lose border and hides the multiplier.
        if (accountData.eastWin)
        {
            eastBorder.GetComponent<UISprite>().spriteName = "gameScene_win_border";
            eastBorder.GetComponent<UISprite>().depth = 2000;
            eastXSprite.GetComponent<UISprite>().spriteName = "gameScene_x" + accountData.eastXNum + "_normal";
            eastXSprite.GetComponent<UISprite>().depth = 2000;
            eastXSprite.GetComponent<UISprite>().enabled = true;
        }
        else
        {
            eastBorder.GetComponent<UISprite>().spriteName = "gameScene_lose_border";
            eastBorder.GetComponent<UISprite>().depth = 2000;
            eastXSprite.GetComponent<UISprite>().enabled = false;
        }

        if (accountData.sorthWin)
        {
            sorthBorder.GetComponent<UISprite>().spriteName = "gameScene_win_border";
            sorthBorder.GetComponent<UISprite>().depth = 2000;
            sorthXSprite.GetComponent<UISprite>().spriteName = "gameScene_x" + accountData.sorthXNum + "_normal";
            sorthXSprite.GetComponent<UISprite>().depth = 2000;
            sorthXSprite.GetComponent<UISprite>().enabled = true;
        }
        else
        {
            sorthBorder.GetComponent<UISprite>().spriteName = "gameScene_lose_border";
            sorthBorder.GetComponent<UISprite>().depth = 2000;
            sorthXSprite.GetComponent<UISprite>().enabled = false;
        }

        if (accountData.westWin)
        {
            westBorder.GetComponent<UISprite>().spriteName = "gameScene_win_border";
            westBorder.GetComponent<UISprite>().depth = 2000;
            westXSprite.GetComponent<UISprite>().spriteName = "gameScene_x" + accountData.westXNum + "_normal";
            westXSprite.GetComponent<UISprite>().depth = 2000;
            westXSprite.GetComponent<UISprite>().enabled = true;
        }
        else
        {
            westBorder.GetComponent<UISprite>().spriteName = "gameScene_lose_border";
            westBorder.GetComponent<UISprite>().depth = 2000;
            westXSprite.GetComponent<UISprite>().enabled = false;
        }

        if (accountData.northWin)
        {
            northBorder.GetComponent<UISprite>().spriteName = "gameScene_win_border";
            northBorder.GetComponent<UISprite>().depth = 2000;
            northXSprite.GetComponent<UISprite>().spriteName = "gameScene_x" + accountData.northXNum + "_normal";
            northXSprite.GetComponent<UISprite>().depth = 2000;
            northXSprite.GetComponent<UISprite>().enabled = true;
        }
        else
        {
            northBorder.GetComponent<UISprite>().spriteName = "gameScene_lose_border";
            northBorder.GetComponent<UISprite>().depth = 2000;
            northXSprite.GetComponent<UISprite>().enabled = false;
        }
        // The banker sprite is hidden first, so it only shows when the manager set a real
        // multiplier; -1 means at least one seat beat the banker.
        bankerXSprite.GetComponent<UISprite>().enabled = false;
        if (accountData.bankerXNum != -1)
        {
            bankerXSprite.GetComponent<UISprite>().enabled = true;
            bankerXSprite.GetComponent<UISprite>().spriteName = "gameScene_x" + accountData.bankerXNum + "_normal";
        }

    }

    void Start()
    {
    }

    /// <summary>
    /// Called by name through the manager's TweenAlpha callWhenFinished once the cover's fade-in
    /// ends.
    /// </summary>
    public void borderShowDone()
    {
    }
}
