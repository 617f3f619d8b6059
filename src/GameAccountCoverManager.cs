/*
 * Turns the server's round result into an AccountData and plays the result sequence: show the
 * cover, fade it in, then, after a delay, move the chips and show the game result.
 * createAccountData must run before initBordersAndXSprites and delayFlyCoins because both read the
 * shared accountData field. Each show adds a fresh TweenAlpha to the cover, and
 * hideGameAccountCover destroys it. The same show can also open a discount recharge panel once for
 * players who are low on gold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameAccountCoverManager : MonoBehaviour
{

    public GameObject gameAccountCover;
    public GameObject gameAccountCoverPerfab;
    public GameObject parentPanel;
    /// <summary>
    /// Filled by createAccountData and then read by the cover and by delayFlyCoins.
    /// </summary>
    public AccountData accountData;

    /// <summary>
    /// Holds the TweenAlpha added by the latest show, so that hide can destroy it.
    /// </summary>
    private TweenAlpha tweenAlpha;

    void Awake()
    {
        // The cover starts hidden and appears only through showGameAccountCover.
        gameAccountCover.SetActive(false);
    }

    /// <summary>
    /// Data is parsed before the cover is activated and initialised, because initBordersAndXSprites
    /// reads accountData. The fade is 0 to 1 over 1 second and calls borderShowDone on the cover
    /// when it ends; the coin movement starts at the same time and waits 1.5 seconds on its own.
    /// </summary>
    public void showGameAccountCover(string accountDataString)
    {
        createAccountData(accountDataString);
        gameAccountCover.SetActive(true);
        gameAccountCover.GetComponent<GameAccountCover>().initBordersAndXSprites(accountData);
        tweenAlpha = gameAccountCover.AddComponent("TweenAlpha") as TweenAlpha;
        tweenAlpha.from = 0f;
        tweenAlpha.to = 1f;
        tweenAlpha.duration = 1f;
        tweenAlpha.eventReceiver = gameAccountCover;
        tweenAlpha.callWhenFinished = "borderShowDone";
        tweenAlpha.enabled = true;
        gameObject.GetComponent<GameChipManager>().clearTotalLabels();

        StartCoroutine("delayFlyCoins");

        //显示折扣充值
        if (UserData.isDiscountStart && GameSceneManager.isShowDiscount)
        {
            // The panel is created only if no discount panel already exists and the player has
            // fewer than 500 gold; it is parented to the login root panel and placed at z -400.
            if (GameSceneManager.discountPanel == null)
            {
                if (GardeVio.PelteNo.HallInfo.instance.player.golds < 500L)
                {
                    GameSceneManager.discountPanel = Instantiate(Resources.Load("DiscountPanel")) as GameObject;
                    if (GameSceneManager.discountPanel != null)
                    {
                        GameSceneManager.discountPanel.name = "DiscountPanel";
                        GameSceneManager.discountPanel.transform.parent = LoginSceneManager.rootPanel.transform;
                        GameSceneManager.discountPanel.transform.localPosition = new Vector3(0f, 0f, -400f);
                        GameSceneManager.discountPanel.transform.localScale = new Vector3(1f, 1f, 1f);

                    }
                }
            }
        }
        // Cleared whatever the outcome, so the discount check runs at most once until something
        // sets the flag again.
        GameSceneManager.isShowDiscount = false;
    }

    /// <summary>
    /// Runs the chip movement again from the current accountData without rebuilding the cover.
    /// </summary>
    public void flyCoins()
    {
        StartCoroutine("delayFlyCoins");
    }


    /// <summary>
    /// After 1.5 seconds each seat's chips go to the seat itself if it won or to the banker if it
    /// lost, in east, sorth, west, north order, and then the game result is shown.
    /// </summary>
    public IEnumerator delayFlyCoins()
    {
        yield return new WaitForSeconds(1.5f);
        GameChipManager gameChipManager = gameObject.GetComponent<GameChipManager>() as GameChipManager;
        if (accountData.eastWin)
        {
            gameChipManager.coinsToSelf(GameConfigs.EAST);
        }
        else
        {
            gameChipManager.coinsToBanker(GameConfigs.EAST);
        }
        if (accountData.sorthWin)
        {
            gameChipManager.coinsToSelf(GameConfigs.SORTH);
        }
        else
        {
            gameChipManager.coinsToBanker(GameConfigs.SORTH);
        }
        if (accountData.westWin)
        {
            gameChipManager.coinsToSelf(GameConfigs.WEST);
        }
        else
        {
            gameChipManager.coinsToBanker(GameConfigs.WEST);
        }
        if (accountData.northWin)
        {
            gameChipManager.coinsToSelf(GameConfigs.NORTH);
        }
        else
        {
            gameChipManager.coinsToBanker(GameConfigs.NORTH);
        }

        gameObject.GetComponent<GameSceneManager>().showGameResult();
    }

    /// <summary>
    /// Both arrays must have five entries, or the indexing throws. beDoubledArr is ordered east,
    /// sorth, west, north, banker, while pointArr puts the banker first. Ties go to the banker:
    /// with banker 7 and east 7, east loses; with east 8, east wins and its multiplier comes from
    /// GamePokersManager.
    /// </summary>
    public void createAccountData(string accountDataString)
    {
        accountData = new AccountData();
        Hashtable dataHashtable = MiniJSON.jsonDecode(accountDataString) as Hashtable;
        int eastHalfDouble = Convert.ToInt32((dataHashtable["beDoubledArr"] as ArrayList)[0]);
        int sorthHalfDouble = Convert.ToInt32((dataHashtable["beDoubledArr"] as ArrayList)[1]);
        int westHalfDouble = Convert.ToInt32((dataHashtable["beDoubledArr"] as ArrayList)[2]);
        int northHalfDouble = Convert.ToInt32((dataHashtable["beDoubledArr"] as ArrayList)[3]);
        int bankerHalfDouble = Convert.ToInt32((dataHashtable["beDoubledArr"] as ArrayList)[4]);
        int bankerPoints = Convert.ToInt32((dataHashtable["pointArr"] as ArrayList)[0]);
        int eastPoints = Convert.ToInt32((dataHashtable["pointArr"] as ArrayList)[1]);
        int sorthPoints = Convert.ToInt32((dataHashtable["pointArr"] as ArrayList)[2]);
        int westPoints = Convert.ToInt32((dataHashtable["pointArr"] as ArrayList)[3]);
        int northPoints = Convert.ToInt32((dataHashtable["pointArr"] as ArrayList)[4]);
        GamePokersManager gamePokersManager = gameObject.GetComponent<GamePokersManager>() as GamePokersManager;

        if (bankerPoints >= eastPoints)
        {
            accountData.eastWin = false;
        }
        else
        {
            accountData.eastWin = true;
            accountData.eastXNum = gamePokersManager.getXDouble(GameConfigs.EAST);
        }

        if (bankerPoints >= sorthPoints)
        {
            accountData.sorthWin = false;
        }
        else
        {
            accountData.sorthWin = true;
            accountData.sorthXNum = gamePokersManager.getXDouble(GameConfigs.SORTH);
        }

        if (bankerPoints >= westPoints)
        {
            accountData.westWin = false;
        }
        else
        {
            accountData.westWin = true;
            accountData.westXNum = gamePokersManager.getXDouble(GameConfigs.WEST);
        }

        if (bankerPoints >= northPoints)
        {
            accountData.northWin = false;
        }
        else
        {
            accountData.northWin = true;
            accountData.northXNum = gamePokersManager.getXDouble(GameConfigs.NORTH);
        }

        // The banker gets a multiplier, from its own points, only when all four seats lost;
        // otherwise -1 tells the cover to hide the banker sprite.
        if (!(accountData.northWin || accountData.eastWin || accountData.westWin || accountData.sorthWin))
        {
            accountData.bankerXNum = gamePokersManager.getXDoubleWithPoint(bankerPoints);
        }
        else
        {
            accountData.bankerXNum = -1;
        }
    }

    /// <summary>
    /// Destroying the added tween means the next show starts from a fresh component instead of
    /// stacking old ones.
    /// </summary>
    public void hideGameAccountCover()
    {
        gameAccountCover.SetActive(false);
        Destroy(tweenAlpha);
    }


}
