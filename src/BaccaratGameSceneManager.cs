/*
 * Drives one baccarat table scene by decoding server messages (JSON text, via MiniJSON) and
 * handing the results to manager components that sit on the same GameObject. Round phases arrive
 * through checkCurrentStatus, which records the current Status and hands off to a per-phase
 * handler. Result, lottery, chest and new-player-finish messages are only stored when they arrive;
 * pokerAnimationDone applies them after the card animation, and coverShowDone then settles seat
 * golds and flies the coins. Room identity is assembled from handleEnterRoom and handleRoomInfo
 * into the static fast_* fields, and checkRoomInfo acts only once all three are set. Jackpot
 * winners and light players are queued in lists and shown together by ShowJackpotAndLight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GardeVio.PelteNo;

/// <summary>
/// Each public handle* method takes a raw JSON string and decodes it itself. A key that is missing
/// reads as null from the Hashtable, so Convert.ToInt32 turns it into 0, while calling ToString on
/// it throws.
/// </summary>
public class BaccaratGameSceneManager : MonoBehaviour
{
    #region Auto Bind
    /// <summary>
    /// Start sets this clock's countDownDone to clockCountDown, so when the countdown ends betting
    /// is disabled and the clock hides itself.
    /// </summary>
    public GameObject clockObject;
    public GameObject beadPlateRoadPanel;
    public GameObject bigRoadPanel;
    /// <summary>
    /// Shown with the bet prompt in handleBettingData and with the round result in
    /// pokerAnimationDone; clearData hides it again for BETTING and SHUFFLE.
    /// </summary>
    public GameObject corverObj;
    #endregion

    /// <summary>
    /// checkCurrentStatus casts the server's roomState integer straight to this enum, so the
    /// declaration order is the wire value: NONE 0, SHUFFLE 1, BETTING 2, BET_DONE 3, DEAL 4,
    /// COMPARE_CARD 5, RESULT 6. An integer outside that range casts without error and reaches the
    /// default branch.
    /// </summary>
    public enum Status
    {
        NONE,
        SHUFFLE, 
        BETTING,
        BET_DONE,
        DEAL,
        COMPARE_CARD,
        RESULT
    }

    /// <summary>
    /// Set by checkCurrentStatus only for SHUFFLE, BETTING, BET_DONE and DEAL. COMPARE_CARD and
    /// RESULT leave it unchanged, so after a deal it still reads DEAL, and coverShowDone checks for
    /// exactly that value.
    /// </summary>
    private Status status = Status.NONE;

    /// <summary>
    /// Stays null until handleEnterRoom succeeds with result 0; checkRoomInfo does nothing while it
    /// is null.
    /// </summary>
    public static string fast_roomid = null;
    private DateTime connectedTime = new DateTime();
    private int connectedServerTime;
    /// <summary>
    /// Latest round result JSON, kept from handleResult until pokerAnimationDone decodes it.
    /// </summary>
    private string resultStr = null;
    /// <summary>
    /// Held from HandleLOTTERYStr until pokerAnimationDone passes it to HandleLOTTERY and sets it
    /// back to null.
    /// </summary>
    private string lotteryStr = null;
    /// <summary>
    /// Set by ClearingWin when the player's summed result is negative; coverShowDone reads it and
    /// resets it to false.
    /// </summary>
    private bool isShowDiscount = false;

    /// <summary>
    /// Holds a type 7 game message until pokerAnimationDone processes it once and clears it.
    /// </summary>
    private string newPlayerFinishStr = null;

    /// <summary>
    /// Per-seat gold data from the last result, stored in pokerAnimationDone and handed to the seat
    /// manager in coverShowDone.
    /// </summary>
    private ArrayList nPosGoldsArrayList;

    #region 账户数据

    /// <summary>
    /// When not null, clearData(SHUFFLE) adds it to both road panels, and pokerAnimationDone passes
    /// it to the cover.
    /// </summary>
    public BaccaratAccountData accountData;

    #endregion

    #region 游戏中的几大数据管理与显示区域

    private BaccaratPokerManager pokerManager;
    private BaccaratBeadPlateRoadManager beadPlateRoadManager;
    private BaccaratBigRoadManager bigRoadManager;
    private BaccaratChipManager chipManager;
    private BaccaratBankerManager bankerManager;
    private BaccaratRecordManager recorderManager;
    private BaccaratSeatManager seatManager;
    private BaccaratBrightLampManager brightLampManager;

    #endregion

    /// <summary>
    /// Holds a banker stand-up message (nState 1) until handleSomeOneStandUpBanker applies it and
    /// clears it.
    /// </summary>
    private string changeBankerStr = null;

    /// <summary>
    /// Stays true until the first status message that is not SHUFFLE. Until then a DEAL state skips
    /// handleDealData, and pokerManager.handleFirstTime restores the cards instead.
    /// </summary>
    private bool isFirstMessage = true;

    public GameObject deskPanel;

    #region 宝箱、奖池
    /// <summary>
    /// Prefab loaded in Start; HandleLOTTERY instantiates it over every winning seated player.
    /// </summary>
    private GameObject jackpotObj;
    private GameObject taskChestObj;
    public UIScrollBar chestSlider;
    #endregion

    #region 折扣弹窗
    /// <summary>
    /// Static, so a panel opened in one round blocks coverShowDone from opening another for as long
    /// as the reference is not null.
    /// </summary>
    public static GameObject discountPanel;

    #endregion

    #region 奖池

    /// <summary>
    /// Filled by handleLightAward and emptied by ShowJackpotAndLight after the awards are shown.
    /// </summary>
    private List<BaccaratJackpotAwardInfo> _jackpotAwardList = new List<BaccaratJackpotAwardInfo>();
    /// <summary>
    /// Chest message held back by ShowTaskChestDelay until ClearingWin has added this round's
    /// winnings.
    /// </summary>
    private string dataStrDelay = null;

    /// <summary>
    /// Filled by handleLightType and emptied by ShowJackpotAndLight, which adds the entries to the
    /// bright lamp manager.
    /// </summary>
    private List<Player> _lightPlayerList = new List<Player>();

    #endregion

    #region 至尊玩法

    /// <summary>
    /// Price reported by handleCanRelife; ShowCanRelife reads it, and ShowJackpotAndLight sets it
    /// back to 0 right after, so the prompt is offered once per report.
    /// </summary>
    private long relifeGolds;

    #endregion

    public UILabel jackpotLabel;
    public GameObject emoPanel;


    /// <summary>
    /// Table id, filled by handleRoomInfo; together with fast_rid and fast_roomid it gates
    /// checkRoomInfo.
    /// </summary>
    public static int fast_rid = -1, fast_tableid = -1;

    /// <summary>
    /// The static room fields are reset here, so values left over from an earlier table cannot
    /// satisfy checkRoomInfo before this table's messages arrive. The managers are fetched here
    /// because Start already uses seatManager and chipManager.
    /// </summary>
    private void Awake()
    {
        LoginSceneManager.rootPanel = GameObject.Find("Panel");
        InstancesInGame.objOnlyInGame = gameObject;
        fast_rid = -1;
        fast_tableid = -1;
        fast_roomid = null;
        initManagers();
    }

    void Start()
    {
        // The part view starts hidden; handleRoomInfo and handleGameMsg turn it on when btype is
        // 2.
        seatManager.partObject.SetActive(false);

        jackpotObj = Resources.Load("packtot") as GameObject;
        taskChestObj = Resources.Load("showChestInfo") as GameObject;


        SoundsManager.PlayGameBg();
        // Wiring happens before the clock is deactivated, so the callback is already set by the
        // time handleBettingData reactivates the clock.
        clockObject.GetComponent<GameClock>().countDownDone = clockCountDown;
        clockObject.SetActive(false);
        corverObj.SetActive(false);
        // Betting starts disabled; only handleBettingData turns chip buttons back on.
        chipManager.disableBet();
        SVHUDManager.dismiss();
    }
    /// <summary>
    /// Every manager must be a component on this same GameObject; if one is missing, its field
    /// stays null and the first handler that uses it throws.
    /// </summary>
    private void initManagers()
    {
        chipManager = gameObject.GetComponent<BaccaratChipManager>();
        pokerManager = gameObject.GetComponent<BaccaratPokerManager>();
        bankerManager = gameObject.GetComponent<BaccaratBankerManager>();
        beadPlateRoadManager = gameObject.GetComponent<BaccaratBeadPlateRoadManager>();
        bigRoadManager = gameObject.GetComponent<BaccaratBigRoadManager>();
        recorderManager = gameObject.GetComponent<BaccaratRecordManager>();
        seatManager = gameObject.GetComponent<BaccaratSeatManager>();
        brightLampManager = gameObject.GetComponent<BaccaratBrightLampManager>();
    }

    #region 处理自己进入房间的信息
    /// <summary>
    /// Builds the text key "inRoomResult" plus the given suffix. iPhone uses the show board with
    /// callback1, while iPad and PC use a message box under deskPanel with callback2. Any other
    /// platform shows nothing, and no callback runs.
    /// </summary>
    private void ShowBoardInRoomResult(string inRoomReslutNum, GameIPHONEMessageShowBoard.ShowDone callback1 = null, GameMessageBox.ShowDone callback2 = null)
    {
          
        if (Base.IOS_IPHONE)
        {
            if(callback1 == null)
            GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("inRoomResult" + inRoomReslutNum, string.Empty));
            else
            {
                GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("inRoomResult" + inRoomReslutNum, string.Empty), callback1);
            }
        }
        else if (Base.IOS_IPAD || Base.PC)
        {
            if (callback2 == null)
            GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("inRoomResult" + inRoomReslutNum, string.Empty));
            else
            {
                GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("inRoomResult" + inRoomReslutNum, string.Empty), callback2);
            }
        }
        
    }
    /// <summary>
    /// Maps the server result to a message key one higher. For example, result 2 shows
    /// "inRoomResult3" and offers retrylater, results 1 and 3 to 9 send the player back to the
    /// hall, and any other code uses "inRoomResultX" with toHall. Result 0 shows "inRoomResult1"
    /// without a callback.
    /// </summary>
    public void handleEnterRoom(string enterRoomStr)
    {

        Debug.Log("______处理进入房间____wingolds:" + enterRoomStr);
        Hashtable hashtable = MiniJSON.jsonDecode(enterRoomStr) as Hashtable;
        // A missing "result" key converts to 0 and so follows the success path.
        int intResult = System.Convert.ToInt32(hashtable["result"]);
        

        switch (intResult)
        {           
            case 0:
                ShowBoardInRoomResult((intResult + 1).ToString());
                break;
            case 2:
                ShowBoardInRoomResult((intResult + 1).ToString(), retrylater, retrylater);
                break;
            case 1:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                ShowBoardInRoomResult((intResult + 1).ToString(), toHall, toHall);
                break;
            default:
                ShowBoardInRoomResult("X", toHall, toHall);
                break;
        }
        // Only a successful entry stores rid and roomid; these are two of the three values
        // checkRoomInfo needs.
        if (intResult == 0)
        {
            fast_rid = Convert.ToInt32(hashtable["rid"]);
            fast_roomid = (string)hashtable["roomid"];
        }
        // Both keys must be present to refresh the chest bar. For example, wingolds 300 and
        // winbase 1200 give a bar size of 0.25.
        if (hashtable.ContainsKey("wingolds") && hashtable.ContainsKey("winbase"))
        {
            HallInfo.instance.player.wingolds = long.Parse(hashtable["wingolds"].ToString());
            HallInfo.instance.player.winbase = long.Parse(hashtable["winbase"].ToString());
            SetChestScrollbar();
        }

        // Called here and again at the end of handleRoomInfo, so whichever of the two messages
        // arrives last completes the room lookup.
        checkRoomInfo();
    }
    #endregion

    #region 处理房间内的信息
    public void handleRoomInfo(string roomInfoString)
    {
        print("_______处理房间的信息______:" + roomInfoString);
        Hashtable hashtable = MiniJSON.jsonDecode(roomInfoString) as Hashtable;
        // Stores the third value needed by checkRoomInfo.
        fast_tableid = Convert.ToInt32(hashtable["nTableId"]);
        if (hashtable.ContainsKey("btype"))
        {
            // A btype of 2 switches the seat area from the dealer view to the part view and sets
            // the GameBePartBtn status to 2.
            int isBanker = Convert.ToInt32(hashtable["btype"]);
            if (isBanker == 2)
            {
                GameBePartBtn.onlyOne.Statue = 2;
                seatManager.partObject.SetActive(true);
                seatManager.dealerObject.SetActive(false);
            }
        }
        // The unboxing cast requires nRounds to be decoded as a boxed double; an integer box would
        // throw InvalidCastException.
        recorderManager.handleRoomInfo(((int)(double)hashtable["nRounds"]), hashtable["nBosschips"].ToString());

        if (hashtable.ContainsKey("betinfo"))
        {
            // The big road is filled at once, while the bead plate road gets the same list half a
            // second later through the coroutine started by name below.
            bigRoadManager.HandleBetInfo((ArrayList)hashtable["betinfo"], bigRoadPanel);
            StartCoroutine("handleBetinfo", (ArrayList)hashtable["betinfo"]);
        }

        // The banker apply list is skipped when it is missing or is an empty string.
        if (hashtable["ApplyBossList"] != null && !hashtable["ApplyBossList"].ToString().Equals(string.Empty))
        {
            bankerManager.handleBankerListOldData((ArrayList)hashtable["ApplyBossList"]);
        }
  
        //设置彩金Id
        if (hashtable["lotteryid"] != null && !hashtable["lotteryid"].ToString().Equals(string.Empty))
        {
            // Passes the jackpot id on only when the field is present and not empty.
            BaccaratJackpotManager.onlyone.SetJackpotId(hashtable["lotteryid"].ToString());
        }

        checkRoomInfo();





        if (hashtable.ContainsKey("part"))
        {
            // Sets the minimum part chip for the current room when the key is present.
            HallInfo.instance.currentRoomInfo.minPartChip = Convert.ToInt64(hashtable["part"]);
        }

        if (hashtable.ContainsKey("ratio"))
        {
            // Divides ratio by 10 and multiplies by minbosscoin. For example, ratio 5 and
            // minbosscoin 1,000,000 give 0.5 × 1,000,000 = 500,000, truncated to long.
            HallInfo.instance.currentRoomInfo.totlePartChip = (long)(float.Parse(hashtable["ratio"].ToString()) / 10 * HallInfo.instance.currentRoomInfo.minbosscoin);
        }

    }

    /// <summary>
    /// Because of the wait, the status passed on is whatever the field holds 0.5 seconds after the
    /// coroutine starts, not at the time of the call.
    /// </summary>
    IEnumerator handleBetinfo(ArrayList list)
    {
        yield return new WaitForSeconds(0.5f);

        beadPlateRoadManager.handleBetinfo(status, list, beadPlateRoadPanel);
    }

    #endregion

    #region 处理多个玩家下注的时候
    /// <summary>
    /// Runs when the clock finishes, and handleBetDoneData, handleDealData and the first DEAL
    /// message call it directly to end betting early.
    /// </summary>
    public void clockCountDown()
    {
        chipManager.disableBet();
        clockObject.GetComponent<GameClock>().reset();
        clockObject.SetActive(false);
    }
    #endregion

    #region 进入房间后首次判断当前牌局的状态
    /// <summary>
    /// Handles both the first status after entering the room and every later phase change; the
    /// first non-SHUFFLE call also restores chips already on the table.
    /// </summary>
    public void checkCurrentStatus(string currentStatusString)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(currentStatusString) as Hashtable;

        // This local status shadows the field; the switch writes the field through this.status,
        // and the check after the switch reads the local.
        Status status = (Status)Convert.ToInt32(hashtable["roomState"]);

        switch (status)
        {
            case Status.SHUFFLE:
                print("当前为洗牌");
                this.status = Status.SHUFFLE;
                handleShuffleData(currentStatusString);
                break;
            case Status.BETTING:
                print("当前为下注");
                this.status = Status.BETTING;
                handleBettingData(currentStatusString);
                break;
            case Status.BET_DONE:
                print("当前为下注完成");
                this.status = Status.BET_DONE;
                handleBetDoneData(currentStatusString);
                break;
            case Status.DEAL:
                print("当前为发牌");
                this.status = Status.DEAL;
                // On the first message a deal in progress is not replayed through handleDealData;
                // the block below calls pokerManager.handleFirstTime instead.
                if (!isFirstMessage)
                {
                    handleDealData(currentStatusString);
                }
                break;
            case Status.COMPARE_CARD:
                print("当前为比较");

                handleCompareCard(currentStatusString);
                break;
            case Status.RESULT:
                print("当前为结果");

                break;
            default:
                break;
        }

        // A SHUFFLE message leaves isFirstMessage true, so the restore waits for a later phase.
        // The flag is cleared before the try, so the restore runs once even if it throws, and
        // exceptions are only printed.
        if (isFirstMessage && status != Status.SHUFFLE)
        {
            isFirstMessage = false;
            try
            {
                print("第一次传递进入");

                // Rebuilds the chips already placed on the table from bottomPourArr.
                chipManager.handleBottomPour((ArrayList)hashtable["bottomPourArr"]);
                if (status == Status.DEAL)
                {
                    clockCountDown();
                    pokerManager.handleFirstTime(currentStatusString);
                }
            }
            catch (System.Exception e)
            {
                print(e.ToString());
            }
        }







    }

    /// <summary>
    /// clearData(SHUFFLE) first moves the last round's accountData onto the roads. A non-zero
    /// totalTime then clears both roads completely, while a missing totalTime converts to 0 and
    /// keeps them.
    /// </summary>
    private void handleShuffleData(string dataStr)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(dataStr) as Hashtable;
        clearData(Status.SHUFFLE);
        if (Convert.ToInt32(hashtable["totalTime"]) != 0)
        {
            beadPlateRoadManager.clearAllData();
            bigRoadManager.ClearData();
        }
    }

    /// <summary>
    /// Only queues the winner; ShowJackpotAward displays it after the next card animation.
    /// </summary>
    public void handleLightAward(string dataStr)
    {
        Debug.Log("handleLightAward = " + dataStr);

        Hashtable hashtable = MiniJSON.jsonDecode(dataStr) as Hashtable;

        // Both awardgolds and username must be present; ToString on a missing key throws before
        // anything is queued.
        string awardGolds = hashtable["awardgolds"].ToString();
        string username = hashtable["username"].ToString();

        BaccaratJackpotAwardInfo info = new BaccaratJackpotAwardInfo();
        info.AwardGolds = awardGolds;
        info.Username = username;

        _jackpotAwardList.Add(info);
    }

    public void HandleLOTTERYStr(string dataStr)
    {
        // Stores the text for pokerAnimationDone, which applies it through HandleLOTTERY.
        lotteryStr = dataStr;
    }

    /// <summary>
    /// Expects a JSON array of objects with "un" and "lottery". The usernames are collected into a
    /// lookup table, and every player in playerTable who is in that table and seated (pos not -1)
    /// gets a jackpotObj instance over the seat. A duplicate "un" makes Hashtable.Add throw
    /// ArgumentException.
    /// </summary>
    public void HandleLOTTERY(string dataStr)
    {
        Debug.LogError("  彩金奖励 LOTTERY = " + dataStr);

        Hashtable hashtable = new Hashtable();
        ArrayList list = MiniJSON.jsonDecode(dataStr) as ArrayList;
        for (int i = 0; i < list.Count; i++)
        {
            Hashtable temp = list[i] as Hashtable;
            hashtable.Add(temp["un"].ToString(), temp["lottery"].ToString());
            Debug.LogError("______^:"+ temp["un"].ToString());
        }
        Debug.LogError("_______playerTable___:" + BaccaratPlayerData.GetInstance().playerTable.Count);
        foreach (DictionaryEntry dict in BaccaratPlayerData.GetInstance().playerTable)
        {
            Player p = (Player)dict.Value;
            Debug.LogError("______pos:" + p.pos + "++++****:" + hashtable.ContainsKey(dict.Key));
            if (hashtable.ContainsKey(dict.Key) && p.pos != -1)
            {
                Vector3 c = BaccaratGameConfigs.getSeatPos(p.pos);
                // Sets the depth to -220 so the effect sits in front of the seat.
                c.z = -220;
                GameObject s = Instantiate(jackpotObj, c, Quaternion.identity) as GameObject;
                s.transform.localScale = Vector3.zero;
                // Assigning the parent keeps the world position, so localPosition is set again
                // afterwards to place the effect at the seat coordinates relative to chipPanel.
                s.transform.parent = BaccaratSeatManager.onlyOne.chipPanel.transform;
                s.transform.localPosition = c;

            }
        }
    }

    public void ShowTaskChestDelay(string dataStr)
    {
        // Deferred so that ClearingWin can add the round's winnings first and then call
        // ShowTaskChest.
        dataStrDelay = dataStr;
    }

    /// <summary>
    /// Acts only when "un" is the local player. A positive bonus opens the congratulations popup,
    /// and wingolds is reset to 0 whether or not a bonus was paid.
    /// </summary>
    public void ShowTaskChest(string dataStr)
    {
        Debug.LogError("______宝箱奖励__######:" + dataStr);

        Hashtable hashtable = MiniJSON.jsonDecode(dataStr) as Hashtable;

        string un = hashtable["un"].ToString();
        if (un.Equals(HallInfo.instance.player.username))
        {
            long bonus = long.Parse(hashtable["bonus"].ToString());

            if (bonus > 0)
            {
                showTaskChest showChest = InitShowTaskChest();
                showChest.ShowCongratulations(bonus);//宝箱里显示的金币数量
            }
            HallInfo.instance.player.wingolds = 0;
        }

    }

    public void SelfClickChest(GameObject chestObj)
    {
        // A manual click opens the same chest prefab in its progress view instead of the reward
        // view.
        showTaskChest showChest = InitShowTaskChest();
        showChest.ShowFightingUp();
    }

    /// <summary>
    /// Instantiates the chest prefab under FPanelHelper.mAnchor, resets the scale to one, and sets
    /// depth -200 so it draws in front of the table. The caller picks which view to show.
    /// </summary>
    public showTaskChest InitShowTaskChest()
    {
        GameObject showChets = Instantiate(taskChestObj) as GameObject;

        showChets.transform.parent = FPanelHelper.mAnchor;
        showChets.transform.localScale = Vector3.one;
        showChets.transform.localPosition = new Vector3(0, 0, -200f);
        showTaskChest showChest = showChets.GetComponent<showTaskChest>();
        return showChest;
    }

    /// <summary>
    /// For each award, every object tagged "seat_player" is given the winner's username and runs
    /// ShowJackpotEffect with it. A win by the local player plays the long sound, shows the popup,
    /// posts a chat system message and calls getServerXML; any other winner plays the short sound.
    /// </summary>
    private void ShowJackpotAward(List<BaccaratJackpotAwardInfo> infos)
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("seat_player");

        for (int i = 0; i < infos.Count; i++)
        {
            string username = infos[i].Username;
            string awardGolds = infos[i].AwardGolds;

            foreach (GameObject obj in objs)
            {
                obj.GetComponent<BaccaratSeatPlayerInfo>().ShowJackpotEffect(username);
            }

            Debug.Log("my username = " + HallInfo.instance.player.username);
            Debug.Log("player username = " + infos[i].Username);
            // Usernames are compared by exact string equality with the local player.
            if (infos[i].Username == HallInfo.instance.player.username)
            {
                SoundsManager.JACKPOT_LONG();

                //1. 显示弹框
                if (Base.IOS_IPAD || Base.PC)
                {
                    // Fills the award amount into the localized "award_lottery" format string.
                    GameMessageBoxBuilder.show(LoginSceneManager.rootPanel, string.Format(LangPack.getLang("award_lottery", string.Empty), awardGolds));
                }
                else if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(string.Format(LangPack.getLang("award_lottery", string.Empty), awardGolds));
                }

                //2. 小喇叭 
                ByteSocketHanler.onlyone.GetComponent<ChatDataHandler>().SYS_SEND_MESSAGE(QueryNickNameByUsername(username), awardGolds, 204);

                // Runs only on the local player's own win, after the popup and chat message.
                WebLoginManager.instance.getServerXML();
            }
            else
            {
                SoundsManager.JACKPOT_SHORT();
            }
        }

    }
    #endregion

    #region 至尊玩法

    /// <summary>
    /// Builds a temporary Player just for the bright lamp manager. It is not added to playerTable,
    /// and updateData runs right after each single addition.
    /// </summary>
    public void handleRelife(string dataStr)
    {
        Debug.Log("handleRelife = " + dataStr);

        Hashtable hashtable = MiniJSON.jsonDecode(dataStr) as Hashtable;
        string username = hashtable["username"].ToString();
        string ltimes = hashtable["ltimes"].ToString();
        string ltype = hashtable["ltype"].ToString();

        Player p = new Player();
        p.username = username;
        // ltimes and ltype must parse as integers, or Convert throws and nothing is added.
        p.winInfo = Convert.ToInt32(ltimes);
        p.lampType = Convert.ToInt32(ltype);

        brightLampManager.addPlayer(p);
        brightLampManager.updateData();
    }


    public void handleCanRelife(string dataStr)
    {
        Debug.Log("handleCanRelife = " + dataStr);

        Hashtable hashtable = MiniJSON.jsonDecode(dataStr) as Hashtable;
        // Only stores the price; ShowCanRelife shows the offer after the next card animation.
        this.relifeGolds = Convert.ToInt64(hashtable["golds"]);
    }

    /// <summary>
    /// Offers the relife only when a price was reported and the player holds at least that many
    /// golds. The dialog receives this GameObject and the text "requestRelife", which is the name
    /// of the method below.
    /// </summary>
    private void ShowCanRelife()
    {
        if (relifeGolds > 0)
        {
            if (HallInfo.instance.player.golds >= relifeGolds)
            {
                FPAlertDialog.show(gameObject, "requestRelife", FPAlertDialog.AlertStyle.Message, string.Format(LangPack.getLang("relife_prompt", string.Empty), relifeGolds.ToString()), false);
    
            }
        }
    }

    private void requestRelife()
    {

        // Sends the relife request to the server through the SocketHandler on the socket object.
        ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendRelife();
    }
    #endregion

    #region 轻松胜利玩法

    /// <summary>
    /// Queues one Player per entry in wInfo. For the local player the HallInfo player object itself
    /// is reused, so its winInfo and lampType change at once; other users get a new Player with the
    /// nickname looked up. Entries pile up until ShowJackpotAndLight empties the list.
    /// </summary>
    public void handleLightType(string dataStr)
    {
        Debug.Log("handleLightType=" + dataStr);

        Hashtable hashtable = MiniJSON.jsonDecode(dataStr) as Hashtable;
        ArrayList wInfoArray = hashtable["wInfo"] as ArrayList;

        for (int i = 0; i < wInfoArray.Count; i++)
        {
            Hashtable arrItem = wInfoArray[i] as Hashtable;
            Player p = null;
            if (arrItem["username"].ToString() == HallInfo.instance.player.username)
            {
                p = HallInfo.instance.player;
            }
            else
            {
                p = new Player();
                p.username = arrItem["username"].ToString();
                p.nickname = UserData.QueryNickNameByUsername(p.username);
            }

            p.winInfo = Convert.ToInt32(arrItem["ltimes"].ToString());
            p.lampType = Convert.ToInt32(arrItem["ltype"].ToString());

            _lightPlayerList.Add(p);
        }
    }

    /// <summary>
    /// Adds every queued player first and calls updateData once at the end.
    /// </summary>
    private void ShowLightList(List<Player> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            brightLampManager.addPlayer(list[i]);
        }
        brightLampManager.updateData();
    }

    /// <summary>
    /// Runs at the end of pokerAnimationDone. Each queue is cleared right after it is shown, so a
    /// second call before new messages arrive shows nothing again.
    /// </summary>
    private void ShowJackpotAndLight()
    {
        //1. 检查自己是否可以重生
        ShowCanRelife();
        // Reset so the same relife price is not offered again after a later round.
        relifeGolds = 0;

        //2. 显示当前奖池赢的人
        ShowJackpotAward(_jackpotAwardList);
        // Cleared after showing, so each award is announced once.
        _jackpotAwardList.Clear();

        //2. 显示当前房间的轻松胜利玩家
        ShowLightList(_lightPlayerList);
        // Cleared after showing, so each light entry is added to the lamp manager once.
        _lightPlayerList.Clear();
    }
    #endregion

    #region 有人被抢走的时候
    /// <summary>
    /// 有人被踢走的通知
    /// </summary>
    /// <param name="data"></param>
    public void handleGrabData(string data)
    {
        // A kick notice matters only when result is 0 or 4 and desname is the local player. It is
        // shown on iPhone and iPad only, and a message that fails to decode as an object is
        // ignored.
        Debug.Log("handleGrabData=" + data);
        Hashtable hashtable = MiniJSON.jsonDecode(data) as Hashtable;

        if (hashtable == null)
        {
            return;
        }

        int result = -1;
        // A missing result key converts to 0, which counts as a kick result.
        result = Convert.ToInt32(hashtable["result"]);

        if (result == 0 || result == 4)
        {
            string desname = hashtable["desname"].ToString();
            if (desname == HallInfo.instance.player.username)
            {
                string exitString = Localization.instance.Get("be_kicked");
                if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(exitString);
                }
                else if (Base.IOS_IPAD)
                {
                    GameMessageBoxBuilder.show(deskPanel, exitString);
                }
            }
        }
    }





    #endregion
    /// <summary>
    /// clearData(BETTING) first resets seat borders, chips and cards and hides the cover; then the
    /// card count, lottery, clock and chip buttons are set for the new betting window.
    /// </summary>
    private void handleBettingData(string dataStr)
    {
        print("下注阶段:"+dataStr);
        clearData(Status.BETTING);

        Hashtable hashtable = MiniJSON.jsonDecode(dataStr) as Hashtable;

        if (hashtable.ContainsKey("cardnum"))
        {                      
            pokerManager.updatePokerLabel(Convert.ToInt32(hashtable["cardnum"]));
        }

        if (hashtable.ContainsKey("lottery"))
        {
            HallInfo.instance.currentRoomInfo.lottery = hashtable["lottery"].ToString();
        }

        clockObject.SetActive(true);
        // The clock receives the total time and the time left. For example, totalTime 20 and
        // costTime 5 start it at 15.
        clockObject.GetComponent<GameClock>().startInfo(Convert.ToInt32(hashtable["totalTime"]), Convert.ToInt32(hashtable["totalTime"]) - Convert.ToInt32(hashtable["costTime"]));
        // When the local player is banker, chip buttons stay disabled if their golds are below the
        // room's minbosscoin; otherwise, and for every non-banker, the available chips are
        // enabled.
        if (BaccaratPlayerData.GetInstance().isSelfBanker())
        {
            if (HallInfo.instance.player.golds < HallInfo.instance.currentRoomInfo.minbosscoin)
            {
                chipManager.disableChipButtons(false);
            }
            else
            {
                chipManager.enabledAvailableChipButtons(false);
            }
        }
        else
        {
            chipManager.enabledAvailableChipButtons(false);
        }

        corverObj.SetActive(true);
        // Shows the bet prompt on the cover that clearData just hid.
        corverObj.GetComponent<BaccaratAccountCover>().ShowBetPrompt();


    }

    private void handleBetDoneData(string dataStr)
    {
        // clockCountDown also disables betting, so betting is off whether or not the clock had
        // already finished.
        chipManager.disableBet();
        clockCountDown();
    }

    private void handleDealData(string dataStr)
    {
        // Stops and hides the clock before the cards are dealt.
        clockCountDown();

        pokerManager.handleDealData(dataStr);
    }

    private void handleCompareCard(string dataStr)
    {
    }

    /// <summary>
    /// Uses only nRounds, to update the round counter.
    /// </summary>
    public void handleBetInfo(string dataStr)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(dataStr) as Hashtable;
     
        int round = Convert.ToInt32(hashtable["nRounds"]);

        recorderManager.updateRound(round);
    }

    #region 处理玩家的信息

    /// <summary>
    /// The first list builds the player data, updates the banker level and picks a random seat;
    /// every later list only updates coin amounts.
    /// </summary>
    public void handlePlayerList(string playerListStr)
    {


        print("___房间内的玩家列表___#:" + playerListStr);
        if (!BaccaratPlayerData.GetInstance().isInitDone)
        {
            BaccaratPlayerData.GetInstance().handlePlayerList(playerListStr, seatManager, brightLampManager);
            bankerManager.updateLevel();
            seatManager.randomChooseSeatIndex();
        }
        else
        {
            BaccaratPlayerData.GetInstance().updatePlayerCoins(playerListStr, seatManager, brightLampManager);
        }
    }

    /// <summary>
    /// nresult 0 means the bet was accepted. Only then are the player's coins reduced and, for
    /// another user, the chip animation played (with a bright flag if the lamp manager marks them).
    /// The local player's own bets and all rejected bets go to checkSelfCoin with the result code.
    /// </summary>
    public void handleSomeBodyBet(string betStr)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(betStr) as Hashtable;

        int result = Convert.ToInt32(hashtable["nresult"]);
        int nBet = Convert.ToInt32(hashtable["nBet"]);
        int nGate = Convert.ToInt32(hashtable["nGate"]);

        if (result == 0)
        {
            // The seat index is looked up by username before the coins are updated, so the chip
            // animation starts from that seat.
            int seatIndex = seatManager.getSeatIndex(hashtable["username"].ToString());
            BaccaratPlayerData.GetInstance().updatePlayerCoins(hashtable["username"].ToString(), seatIndex, nBet);
            if (!hashtable["username"].ToString().Equals(UserData.username))
            {
                chipManager.anotherBet(seatIndex, nBet, nGate, brightLampManager.checkIsBrightUser(hashtable["username"].ToString()));
            }
            else
            {
              
                chipManager.checkSelfCoin(result, nBet, nGate);
            }
        }
        else
        {
           
            chipManager.checkSelfCoin(result, nBet, nGate);
        }
    }

    /// <summary>
    /// nState 0 is an ordinary seat stand-up: the player at nPos is removed from the seat and pos
    /// is set to -1. nState 1 is a banker stand-up: the message is stored for
    /// handleSomeOneStandUpBanker, and the local banker sees a notice on iPhone or iPad.
    /// </summary>
    public void handlePlayerStandUp(string playerStandUpStr)
    {
          
        Hashtable hashtable = MiniJSON.jsonDecode(playerStandUpStr) as Hashtable;

        int nState = Convert.ToInt32(hashtable["nState"]);

        if (nState == 0)
        {         
            int userSeatPos = Convert.ToInt32(hashtable["nPos"]);
            Player player = BaccaratPlayerData.GetInstance().getPlayer(userSeatPos);
            if (player != null)
            {
                seatManager.seatPlayerStandUp(userSeatPos);
                player.pos = -1;
            }

        }
        else if (nState == 1)
        {
            // Stored rather than applied, so the banker seat is emptied only when the next banker
            // change game message arrives.
            changeBankerStr = playerStandUpStr;
            Player player = BaccaratPlayerData.GetInstance().getPlayer(0);
            if (player.username.Equals(UserData.username))
            {
                if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("bankerStandUp", string.Empty));
                }
                else if (Base.IOS_IPAD)
                {
                    GameMessageBoxBuilder.show(LoginSceneManager.rootPanel, LangPack.getLang("bankerStandUp", string.Empty));
                }
               
            }
        }
    }
    /// <summary>
    /// Builds the key "seatResult" plus the suffix; only iPhone and iPad show it.
    /// </summary>
    private void ShowSeatResultBoard(string seatResultNum)
    {
        if (Base.IOS_IPHONE)
        {
            GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("seatResult" + seatResultNum, string.Empty));
        }
        else if (Base.IOS_IPAD)
        {
            GameMessageBoxBuilder.show(LoginSceneManager.rootPanel, LangPack.getLang("seatResult" + seatResultNum, string.Empty));
        }
    }
    /// <summary>
    /// Results 1, 2 and 3 show a seat message, unless the seat manager is still making its first
    /// automatic choice. Result 0 places or moves the player. Any other failure during the first
    /// automatic choice picks another random seat.
    /// </summary>
    public void handlePlayerSeatDown(string playerSeatDownStr)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(playerSeatDownStr) as Hashtable;

        int result = Convert.ToInt32(hashtable["result"]);//-1空位置不够, -2已入座， -3位置已满
        if (result == 1 && !seatManager.isFirstTimeChooseSeat)//空位置已满
        {
            ShowSeatResultBoard("1");
        }
        else if (result == 2&&!seatManager.isFirstTimeChooseSeat)
        {
            ShowSeatResultBoard("2");
        }
        else if (result == 3 && !seatManager.isFirstTimeChooseSeat)
        {
            ShowSeatResultBoard("3");
        }
        else if (result == 0)//入座成功
        {
            // The first successful sit ends the automatic choice, so later failures show messages
            // instead of retrying.
            seatManager.isFirstTimeChooseSeat = false;
            string username = hashtable["username"].ToString();
            // An empty username in a success message changes no seats.
            if (!username.Equals(string.Empty))
            {
                int userSeatPosIndex = Convert.ToInt32(hashtable["nPos"]);

                print("#$#" + username);
                
                Player player = BaccaratPlayerData.GetInstance().getPlayer(username);
                if (player.pos != -1)//原来在场上有位置
                {
                    int originalSeatPos = player.pos;
                    seatManager.seatPlayerChangeSeat(originalSeatPos, userSeatPosIndex);
                }
                else//原来没有位置
                {
                    player.pos = userSeatPosIndex;
                    seatManager.noSeatPlayerSeat(player);
                }
            }

        }
        else if (result != 0 && seatManager.isFirstTimeChooseSeat)
        {
            seatManager.randomChooseSeatIndex();
        }
    }



    #endregion

    #region 处理游戏消息

    /// <summary>
    /// Dispatches on type: 0 player joins, 1 banker change, 2 player leaves, 3 level change, 7
    /// new-player finish; type 5 and any other value do nothing.
    /// </summary>
    public void handleGameMsg(string msgStr)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(msgStr) as Hashtable;

        int msgType = Convert.ToInt32(hashtable["type"]);

        if (msgType == 0)
        {
            BaccaratPlayerData.GetInstance().handlePlayerIn(msgStr, seatManager);
        }
        else if (msgType == 1)
        {
            string roomId = RoomData.currentChannelInfo.roomid;
            // roomid must be at least two characters long, or Substring throws. A room ending in
            // "03" ignores banker changes entirely, matching checkRoomInfo, which hides the banker
            // buttons in that case.
            roomId = roomId.Substring(roomId.Length - 2);
            if (roomId.Equals("03"))
            {

                return;
            }
            // A btype of 2 leaves no single banker: seat 0 is emptied, the banker chip label shows
            // nCoins, the part view is shown, and the banker button state reflects whether the
            // local player is in the apply list. The early return also leaves any stored
            // changeBankerStr for a later call.
            int bankType = Convert.ToInt32(hashtable["btype"]);
            if (bankType == 2)
            {
                GameBePartBtn.onlyOne.Statue = 2;
                seatManager.seatPlayerStandUp(0);
                // formatLongNumber gets the raw coin text and 7 as its second argument.
                recorderManager.bankerChipsLabel.text = "$" + NumberUtil.formatLongNumber(hashtable["nCoins"].ToString(), 7);

                BaccaratSeatManager.onlyOne.partObject.SetActive(true);
                BaccaratSeatManager.onlyOne.dealerObject.SetActive(false);

                BaccaratPlayerData.GetInstance().bankerPlayer = null;
                if (gameObject.GetComponent<BaccaratBankerManager>().checkIsInList(HallInfo.instance.player.username))
                {
                    GameBeBankerButton.onlyOne.isBanker = true;
                }
                else
                {
                    GameBeBankerButton.onlyOne.isBanker = false;
                }
                return;
            }

            // Coming back from part mode restores the dealer view and clears the part list before
            // the new banker is placed.
            if (GameBePartBtn.onlyOne != null && GameBePartBtn.onlyOne.Statue == 2)
            {
                GameBePartBtn.onlyOne.Statue = 0;
                GameBePartBtn.onlyOne.ClearPartBanderList();

                BaccaratSeatManager.onlyOne.partObject.SetActive(false);
                BaccaratSeatManager.onlyOne.dealerObject.SetActive(true);

            }

            // Applies any stored banker stand-up first, so the old banker leaves seat 0 before the
            // new one is seated.
            handleSomeOneStandUpBanker();

            string username = (string)hashtable["username"];
            // An empty username means there is no banker; seat 0 is cleared only if bankerPlayer
            // was still set.
            if (username.Equals(string.Empty))
            {
                if (BaccaratPlayerData.GetInstance().bankerPlayer != null)
                {
                    seatManager.seatPlayerStandUp(0);
                }
            }
            else
            {

                // A user not yet in playerTable is built from this message, seated, added to the
                // table and made banker; the ContainsKey check keeps Add from meeting a duplicate
                // key.
                if (!BaccaratPlayerData.GetInstance().playerTable.ContainsKey(username))//从来没玩过
                {
                    Player player = new Player();

                    // Coin counts are read as 64-bit values, and goldStr keeps the full text.
                    player.golds = Convert.ToInt64(hashtable["nCoins"]);
                    // goldStr keeps the coin text exactly as sent, next to the parsed number.
                    player.goldStr = hashtable["nCoins"].ToString();
                    player.pos = Convert.ToInt32(hashtable["nPos"]);
                    player.nickname = hashtable["nickname"].ToString();
                    player.username = hashtable["username"].ToString();
                    player.level = Convert.ToInt32(hashtable["nLevel"]);
                    seatManager.createPlayer(player, false);
                    BaccaratPlayerData.GetInstance().playerTable.Add(player.username, player);
                    BaccaratPlayerData.GetInstance().bankerPlayer = player;

                }
                else//以前玩过
                {
                    Player player = (Player)BaccaratPlayerData.GetInstance().playerTable[username];
                    // Unseated players are seated at nPos, and players on another seat are moved
                    // there. A player already at pos 0 changes no seat and keeps the current
                    // bankerPlayer.
                    if (player.pos == -1)//当前不在场上
                    {
                        seatManager.seatPlayerStandUp(0);
                        player.pos = Convert.ToInt32(hashtable["nPos"]);
                        seatManager.noSeatPlayerSeat(player);
                        BaccaratPlayerData.GetInstance().bankerPlayer = player;
                    }
                    else if (player.pos > 0)//当前在场上，不是庄家
                    {
                        seatManager.seatPlayerStandUp(0);
                        seatManager.seatPlayerChangeSeat(player.pos, Convert.ToInt32(hashtable["nPos"]));
                        BaccaratPlayerData.GetInstance().bankerPlayer = player;
                    }
                    // Only this branch, for users already in playerTable, removes the new banker
                    // from the apply list.
                    bankerManager.removeBankerFromList(username, true);
                }
            }
        }
        else if (msgType == 2)
        {
            BaccaratPlayerData.GetInstance().handlePlayerOut(msgStr, seatManager);
        }
        else if (msgType == 3)//服务器等级提升提示信息,客户端获得消息后需要相应的改变该玩家的等级显示
        {
            ((Player)BaccaratPlayerData.GetInstance().playerTable[(string)hashtable["username"]]).level = Convert.ToInt32(hashtable["nLevel"]);
        }
        else if (msgType == 5)//其他玩家座位调整的信息
        {

        }
        else if (msgType == 7)
        {
            // Kept until pokerAnimationDone, so the finish dialog appears after the round's cards.
            newPlayerFinishStr = msgStr;
        }
    }

    /// <summary>
    /// Callback for the dialog opened in pokerAnimationDone, which passes this method's name as
    /// text; it leaves the table.
    /// </summary>
    private void handleNewPlayerFinish()
    {
        QuitButtonScript.Quit();
    }

    /// <summary>
    /// Empties seat 0 according to the stored banker stand-up message. The seat is cleared, pos set
    /// to -1 and bankerPlayer set to null; if the leaving banker is the local player, their
    /// be-banker button is shown again.
    /// </summary>
    public void handleSomeOneStandUpBanker()
    {
        // Does nothing without a stored message, so calling it from handleGameMsg is harmless when
        // no banker left.
        if (changeBankerStr == null || changeBankerStr.Equals(string.Empty))
        {
            return;
        }
        Hashtable hashtable = MiniJSON.jsonDecode(changeBankerStr) as Hashtable;

        int nState = Convert.ToInt32(hashtable["nState"]);

        {
            Player player = BaccaratPlayerData.GetInstance().getPlayer(0);
            if (player != null)
            {
                seatManager.seatPlayerStandUp(0);
                player.pos = -1;
                BaccaratPlayerData.GetInstance().bankerPlayer = null;
                
                if (player.username.Equals(UserData.username))
                {
                    bankerManager.changeBeBankerButtonStatus(false);
                    bankerManager.beBankerButton.SetActive(true);
                 
                }
            }
        }

        // Always cleared here, so one stored stand-up is applied at most once.
        changeBankerStr = null;
    }

    /// <summary>
    /// Forwards an item use between two named users, with its bonus chips and charms, to the seat
    /// manager.
    /// </summary>
    public void handleSomeBodyUseItem(string userItemStr)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(userItemStr) as Hashtable;
        string fromName = hashtable["fromname"].ToString();
        string toName = hashtable["toname"].ToString();
        int pid = Convert.ToInt32(hashtable["nPid"]);
        long nBonusChips = Convert.ToInt64(hashtable["nBonusChips"]);
        int nBonusCharms = Convert.ToInt32(hashtable["nBonusCharms"]);
        seatManager.handleItemUse(fromName, toName, pid, nBonusChips, nBonusCharms);
    }

    #endregion

    #region 处理本局游戏信息

    public void handleResult(string inResultStr)
    {
        // Only stores the text; pokerAnimationDone reads it once the card animation has finished.
        resultStr = inResultStr;
    }

    #endregion

    #region 上庄列表

    public void handleBankerInfo(string bankerInfoStr)
    {
        // Forwards the banker apply list to the banker manager.
        bankerManager.handleBankerInfoList(bankerInfoStr);
    }
    public void handleBePart(string bePartInfoStr)
    {
        // Forwards a part request result to the banker manager.
        bankerManager.handleBePartBanker(bePartInfoStr);
    }

    /// <summary>
    /// 被动分享
    /// </summary>
    /// <param name="unPartInfoStr"></param>
    public void handleUnPart(string unPartInfoStr)
    {
        bankerManager.handleUnPart(unPartInfoStr);
    }

    public void handlePartList(string listStr)
    {
        // Forwards the full part list to the banker manager.
        bankerManager.handlePartList(listStr);
    }

    /// <summary>
    /// The message is ignored unless gid, rid, rtype and ridx all match the current game type and
    /// room. Type 0 announces a share payout, and type 1 does nothing.
    /// </summary>
    public void handlePartMsg(string msgStr)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(msgStr) as Hashtable;
        if (Convert.ToInt32(hashtable["gid"]) != Configs.GameType || !HallInfo.instance.currentRoomInfo.roomid.Equals(hashtable["rid"].ToString()) || HallInfo.instance.currentRoomInfo.type != Convert.ToInt32(hashtable["rtype"]) || HallInfo.instance.currentRoomInfo.rid != Convert.ToInt32(hashtable["ridx"]))
        {

            return;
        }
        int type = Convert.ToInt32(hashtable["type"]);
        switch (type)
        {
            // If the local player's uid is in the list, only the share message is shown, and the
            // method returns.
            case 0://9.合众盈利
                long bonus = long.Parse(hashtable["bonus"].ToString());
                ArrayList users = hashtable["list"] as ArrayList;

                // Total chips recorded for all participants; it is the divisor for the share
                // calculation below.
                long count = GameBePartBtn.onlyOne.GetOldChips();


                foreach (object child in users)
                {
                    int id = Convert.ToInt32(child);
                    long card = GameBePartBtn.onlyOne.GetOldChipsByUid(id);

                    if (id == HallInfo.instance.player.uid)//本人获利
                    {
                        PartBanderMessage.Show(PartBanderMessage.TYPE.SHARE, Localization.instance.Get("part_msg_share"));
                        return;
                    }
                }
                Player player = GameBePartBtn.onlyOne.GetOldMaxChipsPlayer();
                if (player != null)
                {
                    // Scales the bonus by the top participant's share. For example, bonus
                    // 1,000,000, golds 300,000 and count 1,200,000 give 250,000.
                    bonus = (long)(((float)bonus) * ((float)player.golds) / ((float)count));
                    Debug.LogError(bonus);

                    // Amounts above 100,000 are shown in the message; smaller ones use the variant
                    // that shows only the nickname.
                    if (bonus > 100000)
                    {
                        PartBanderMessage.Show(PartBanderMessage.TYPE.WIN, string.Format(Localization.instance.Get("part_msg_win"), player.nickname, NumberUtil.formatAddDou(bonus.ToString())));
                    }
                    else
                    {
                        PartBanderMessage.Show(PartBanderMessage.TYPE.WIN, string.Format(Localization.instance.Get("part_msg_win2"), player.nickname));
                    }

                }
                break;
            case 1://10.庄亏损,6人以上所有参与分成者均需要给钱(注意浮动问题，上限100%)
                break;
        }
    }

    #endregion

    #region 处理快速下注

    /// <summary>
    /// Results 1 to 3 show "betLastResult" plus the code (iPhone and iPad only) and stop. Result 0
    /// replays the bet, using the local path when the username is the local player and the seat
    /// path otherwise; any other result does nothing.
    /// </summary>
    public void handleLastBet(string lastBetStr)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(lastBetStr) as Hashtable;
        int result = Convert.ToInt32(hashtable["nresult"]);
        int nSign = Convert.ToInt32(hashtable["nSign"]);
        if (result == 1 || result == 2 || result == 3)
        {
            if (Base.IOS_IPHONE)
            {
                GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("betLastResult" + result, string.Empty));
            }
            else if (Base.IOS_IPAD)
            {
                GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("betLastResult" + result, string.Empty));
                  
            }
            return;
        }
        string username = hashtable["username"].ToString();
        string nTotal = hashtable["nTotal"].ToString();
        ArrayList array = hashtable["list"] as ArrayList;
        if (!string.IsNullOrEmpty(username) && UserData.username.Equals(username))//自己下注
        {
            if (result == 0)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    Hashtable ht = (Hashtable)array[i];
                    int nCount = Convert.ToInt32(ht["ChipSets"]);
                    int bChip = Convert.ToInt32(ht["bChip"]);
                    int bGate = Convert.ToInt32(ht["bGate"]);
                    // Chip indexes below 5 are placed ChipSets times. Index 5 is placed as five
                    // times as many index-4 chips; for example, ChipSets 2 with bChip 5 makes 10
                    // calls with index 4.
                    if (bChip < 5)
                    {
                        for (int j = 0; j < nCount; j++)
                        {
                            chipManager.selfLastBet(bGate, bChip);
                        }
                    }
                    else if (bChip == 5)
                    {
                        for (int j = 0; j < nCount * 5; j++)
                        {
                            chipManager.selfLastBet(bGate, bChip - 1);
                        }
                    }

                }
                Player p = BaccaratPlayerData.GetInstance().getPlayer(username);
                // The server's nTotal is taken off the local golds, and the seat label is
                // refreshed only while the player is seated.
                p.golds -= long.Parse(nTotal);
                if (p.pos != -1)
                {
                    p.playerGameObject.GetComponent<BaccaratSeatPlayerInfo>().updateGold();
                }
            }
        }
        else if (result == 0)
        {
            int pos = BaccaratPlayerData.GetInstance().getPlayer(username).pos;

            Player player = BaccaratPlayerData.GetInstance().getPlayer(username);

            for (int i = 0; i < array.Count; i++)
            {
                Hashtable ht = (Hashtable)array[i];
                int nCount = Convert.ToInt32(ht["ChipSets"]);
                int bChip = Convert.ToInt32(ht["bChip"]);
                int bGate = Convert.ToInt32(ht["bGate"]);
                for (int j = 0; j < nCount; j++)
                {
                    // Other players' chips fly from their seat position, flagged bright when
                    // winInfo reaches BrightLampWinNum.
                    chipManager.anotherLastBet(player.pos, bChip, bGate, player.winInfo >= BaccaratGameConfigs.BrightLampWinNum ? true : false);
                }
            }

            Player p = BaccaratPlayerData.GetInstance().getPlayer(username);
            // Same gold deduction as for the local player, with the label refresh only while
            // seated.
            p.golds -= long.Parse(nTotal);
            if (p.pos != -1)
            {
                p.playerGameObject.GetComponent<BaccaratSeatPlayerInfo>().updateGold();
            }
        }
    }
    #endregion

    #region 动画结束以后
    /// <summary>
    /// Runs after the card animation and applies everything held back during the deal: result,
    /// new-player finish, lottery, then jackpot and light players. ClearingWin must run before
    /// coverShowDone, because it sets the discount flag that coverShowDone reads.
    /// </summary>
    public void pokerAnimationDone()
    {
        corverObj.SetActive(true);
        corverObj.GetComponent<BaccaratAccountCover>().showCorver(accountData);


        if (resultStr != null)
        {
            Hashtable hashtable = MiniJSON.jsonDecode(resultStr) as Hashtable;

            ArrayList mineArray = (ArrayList)hashtable["mine"];
            ClearingWin(mineArray);
            // The recorder receives the first element of nPosGolds together with the local
            // player's mine array.
            recorderManager.handleResult((ArrayList)((ArrayList)hashtable["nPosGolds"])[0], mineArray);

            // Stored for coverShowDone, which passes the full list to the seat manager.
            nPosGoldsArrayList = (ArrayList)hashtable["nPosGolds"];
        }

        if(newPlayerFinishStr != null)
        {
            Hashtable hashtable = MiniJsonExtensions.hashtableFromJson(newPlayerFinishStr);
            // Cleared before use, so the finish dialog opens at most once per stored message.
            newPlayerFinishStr = null;
            HallInfo.instance.player.jjtimes = 0;
            HallInfo.instance.player.newPlayerFinish = 1;
            if (hashtable.ContainsKey("btype"))
            {
                HallInfo.instance.player.newp_bonustype = hashtable["btype"].ToString();
            }
            if (hashtable.ContainsKey("bvalue"))
            {
                HallInfo.instance.player.newp_bonusvalue = Convert.ToInt32(hashtable["bvalue"]);
            }       
            // Passes the method name "handleNewPlayerFinish" as text, the method that quits the
            // table.
            FPAlertDialog.show(gameObject, "handleNewPlayerFinish", FPAlertDialog.AlertStyle.Message, Localization.Localize("newplayerfinish"),true);
        }

        if(lotteryStr != null)
        {
            // Lottery effects are drawn only now, over the seats the result has just updated.
            HandleLOTTERY(lotteryStr);
            lotteryStr = null;
        }
        ShowJackpotAndLight();


    }

    /// <summary>
    /// Does anything only while status is DEAL. Returning early skips the reset at the end, so the
    /// discount flag can carry into a later call.
    /// </summary>
    public void coverShowDone()
    {
        if (status != Status.DEAL)
        {
            return;
        }


        if (nPosGoldsArrayList != null)
        {
            seatManager.handlePlayerSeatData(nPosGoldsArrayList);
        }
        chipManager.flyCoins();
        if (UserData.isDiscountStart && isShowDiscount)
        {
            // Finds the smallest minBringChip over all rooms, with 0 meaning unset. For example,
            // rooms at 5000, 2000 and 10000 give 2000, so the panel opens when golds are below
            // 2000.
            int minDisCount = 0;
            for (int i = 0; i < HallInfo.instance.roomlist.Count; i++)
            {
                if (minDisCount == 0 || minDisCount > HallInfo.instance.roomlist[i].minBringChip)
                {
                    minDisCount = HallInfo.instance.roomlist[i].minBringChip;
                }
            }
            // The static discountPanel check keeps a second panel from being created while one
            // exists.
            if (discountPanel == null && HallInfo.instance.player.golds < minDisCount)//打开折扣界面
            {
                discountPanel = Instantiate(Resources.Load("DiscountPanel")) as GameObject;

                if (discountPanel != null)
                {

                    discountPanel.name = "DiscountPanel";
                    discountPanel.transform.parent = LoginSceneManager.rootPanel.transform;
                    // Depth -400 places the discount panel in front of the table under the root
                    // panel.
                    discountPanel.transform.localPosition = new Vector3(0, 0, -400);
                    discountPanel.transform.localScale = new Vector3(1, 1, 1);


                }
            }
        }

        isShowDiscount = false;
    }
    #endregion

    #region 弹板回调

    /// <summary>
    /// Callback for the retry board from handleEnterRoom; it acts only while still in game.
    /// </summary>
    void retrylater()
    {
        if (Global.isInGame())
        {
            ByteSocketHanler.onlyone.GetComponent<SocketHandler>().testBreak();      
        }
    }

    /// <summary>
    /// Callback for the failure boards from handleEnterRoom; it leaves the table only while still
    /// in game.
    /// </summary>
    void toHall()
    {
        if (Global.isInGame())
        {
            QuitButtonScript.Quit();
        }
    }
    #endregion

    #region 检查房间信息
    /// <summary>
    /// Needs roomid, rid and table id. Any table id above 1 is looked up as 1; for example, 3
    /// becomes 1 while 0 stays 0.
    /// </summary>
    void checkRoomInfo()
    {
        if (fast_roomid == null || fast_rid == -1 || fast_tableid == -1)
        {
            return;
        }

        RoomInfo newCurrentChannelInfo = RoomData.FindRoomByID(fast_roomid, fast_rid,fast_tableid<=1?fast_tableid:1);
        RoomData.selectRoom(newCurrentChannelInfo);
        if (RoomData.currentChannelInfo != null)
        {
            GameObject.Find("roomBaseLabel").GetComponent<UILabel>().Text = LangPack.getLang("betleast", string.Empty) + RoomData.currentChannelInfo.betLeast;
            GameObject.Find("roomNameLabel").GetComponent<UILabel>().Text = RoomData.currentChannelInfo.tableName;

            // Binds the room's lottery value one way to the setLottery property, which updates
            // jackpotLabel.
            obtarix.framework.data.binding.Binding.bind(newCurrentChannelInfo, this,
                new Hashtable()
                {
                    { "lottery", "setLottery" }
                }, obtarix.framework.data.binding.BindingMode.ONE_WAY, new object[0]);

            string roomId = RoomData.currentChannelInfo.roomid;
            // Same two-character suffix test as handleGameMsg; rooms ending in "03" hide the part
            // and banker buttons.
            roomId = roomId.Substring(roomId.Length - 2);
            if (roomId.Equals("03"))
            {
              
                GameBePartBtn.onlyOne.gameObject.SetActive(false);
                GameBePartBtn.onlyOne.label.SetActive(false);
                GameBeBankerButton.onlyOne.Apply.SetActive(false);
                GameBeBankerButton.onlyOne.gameObject.SetActive(false);
      
            }
   
        }
    }
    #endregion

    #region 变量设置
    
    /// <summary>
    /// Write-only property used as the binding target in checkRoomInfo; it formats the value into
    /// jackpotLabel.
    /// </summary>
    public string setLottery
    {
        set
        {
            jackpotLabel.text = NumberUtil.formatAddDou(value);
        }
    }
    #endregion
    /// <summary>
    /// Only BETTING and SHUFFLE do any work. Both reset borders, chips and cards and hide the
    /// cover, and SHUFFLE first moves the last result onto the road panels.
    /// </summary>
    private void clearData(Status inStatus)
    {
        if (inStatus == Status.BETTING)
        {
            seatManager.hideAllBorders();
            chipManager.cleanData();
            pokerManager.cleanAllData();
            corverObj.SetActive(false);
        }
        else if (inStatus == Status.BET_DONE)
        {

        }
        else if (inStatus == Status.DEAL)
        {

        }
        else if (inStatus == Status.COMPARE_CARD)
        {

        }
        else if (inStatus == Status.SHUFFLE)
        {
            //显示牌路
            if (accountData != null)
            {
                // Runs before the resets below while accountData still holds the finished round.
                beadPlateRoadManager.addBetResult(accountData, beadPlateRoadPanel);
                bigRoadManager.AddResult4BigRoad(accountData, bigRoadPanel);
            }
            seatManager.hideAllBorders();
            chipManager.cleanData();
            pokerManager.cleanAllData();
            corverObj.SetActive(false);
        }
    }
    #region  表情处理
    public void handleEmoData(string msgData)
    {
        // Hands the emote message to the GameEmoManager on emoPanel.
        emoPanel.GetComponent<GameEmoManager>().handleEmoData(msgData);
    }
    #endregion


    /// <summary>
    /// When fusername is the local player, another user asked to be friends, and a message box is
    /// built with the requester and nrel. Otherwise nrel is the result of the local player's own
    /// request: 0 shows success with the unescaped nickname, while 1 and -1 to -4 each have their
    /// own key. Only iPhone and iPad display these.
    /// </summary>
    public void handleFriend(string msgBody)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(msgBody) as Hashtable;
        string fusername = (string)hashtable["fusername"];
        int type = Convert.ToInt32(hashtable["ntype"]);
        int res = Convert.ToInt32(hashtable["nrel"]);

        if (UserData.username.Equals(fusername))
        {
            GameBeFriendMessageBox.newGameBeFriendMessageBox(hashtable["username"].ToString(), res);
        }
        else//加好友
        {
            if (res == 0)
            {
                if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beFrientSuccessedHead", string.Empty) + WWW.UnEscapeURL((string)hashtable["fnickname"]));
                }
                else if (Base.IOS_IPAD)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("beFrientSuccessedHead", string.Empty) + WWW.UnEscapeURL((string)hashtable["fnickname"]));
                }
            }
            else if (res == 1)
            {
                if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beFriendResult1", string.Empty));
                }
                else if (Base.IOS_IPAD)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("beFriendResult1", string.Empty));
                }
            }
            else if (res == -1)
            {
                if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beFriendResultM1", string.Empty));
                }
                else if (Base.IOS_IPAD)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("beFriendResultM1", string.Empty));
                }
            }
            else if (res == -2)
            {
                if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beFriendResultM2", string.Empty));
                }
                else if (Base.IOS_IPAD)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("beFriendResultM2", string.Empty));
                }
            }
            else if (res == -3)
            {
                if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beFriendResultM3", string.Empty));
                }
                else if (Base.IOS_IPAD)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("beFriendResultM3", string.Empty));
                }
            }
            else if (res == -4)
            {
                if (Base.IOS_IPHONE)
                {
                    GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beFriendResultM4", string.Empty));
                }
                else if (Base.IOS_IPAD)
                {
                    GameMessageBoxBuilder.show(deskPanel, LangPack.getLang("beFriendResultM4", string.Empty));
                }
            }
        }
    }

    public void handleMassItemData(string msgBody)
    {
        Hashtable hashtable = MiniJSON.jsonDecode(msgBody) as Hashtable;
        int pid = Convert.ToInt32(hashtable["nPid"]);
        string fromName = (string)hashtable["fromname"];
        ArrayList toNames = (ArrayList)hashtable["toname"];
        int nBonusCharms = Convert.ToInt32(hashtable["nBonusCharms"]);
        long nBonusChips = Convert.ToInt64(hashtable["nBonusChips"]);
        // Same as handleSomeBodyUseItem, but with a list of receivers.
        seatManager.handleMassItem(fromName, toNames, pid, nBonusChips, nBonusCharms);
    }

    /// <summary>
    /// Linear search of the online list by username; it returns null when the user is not there.
    /// </summary>
    private string QueryNickNameByUsername(string username)
    {
        Dictionary<int, NChatInfo> list = HallInfo.instance.onlineListSort;
        foreach (KeyValuePair<int, NChatInfo> item in list)
        {
            if (item.Value.username.Equals(username))
            {
                return item.Value.nickname;
            }
        }
        return null;
    }

    private void SetChestScrollbar()
    {
        if (chestSlider != null)
        {
            // Divides as floats. For example, wingolds 300 and winbase 1200 give 0.25; a winbase
            // of 0 gives Infinity or NaN.
            chestSlider.barSize = float.Parse(HallInfo.instance.player.wingolds.ToString()) / float.Parse(HallInfo.instance.player.winbase.ToString());
        }
    }

    /// <summary>
    /// Sums the local player's result entries. A positive sum is added to wingolds, a negative sum
    /// flags the discount check, and zero does neither; for example, [300, -500] sums to -200.
    /// </summary>
    private void ClearingWin(ArrayList chips)
    {
        long addWingolds = 0;
        for (int i = 0; i < chips.Count; i++)
        {
            addWingolds += long.Parse(chips[i].ToString());
        }
        if (addWingolds > 0)
        {
            HallInfo.instance.player.wingolds += addWingolds;
        }

        // Shown after the winnings are added; ShowTaskChest may then reset wingolds to 0 before
        // the bar is redrawn.
        if (dataStrDelay != null)
        {
            ShowTaskChest(dataStrDelay);
            dataStrDelay = null;
        }
   
        Debug.Log("__________^^^^__^____^:" + System.DateTime.Now + "    " + System.DateTime.Now.Millisecond);
        // Redrawn last so the bar reflects both the added winnings and any chest reset.
        SetChestScrollbar();

        if (addWingolds < 0)
        {
            isShowDiscount = true;
        }


    }


   
}
