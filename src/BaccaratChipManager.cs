/*
 * Runs the chip layer of a baccarat table: the chip selection buttons, the chip sprites on five
 * betting areas, and the per-area bet totals. The local player's bets raise the shown totals at
 * once and go to the server through the socket handler, and checkSelfCoin later either moves them
 * into the confirmed real_ lists or takes them back out. Other players' bets and chips restored on
 * entry add sprites and totals as well. checkCoinButton narrows the usable chips by the banker's
 * exposure and the player's own gold. At round end disableBet shows the confirmed totals and
 * records the player's bets for replay, delayFlyCoins sends chips to winners or to the banker, and
 * cleanData destroys them and zeros every total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obtarix.framework.data.binding;
using GardeVio.PelteNo;

public class BaccaratChipManager : MonoBehaviour
{
    /// <summary>
    /// Wraps the per-chip stagger counter in coinsToBanker and coinsToSelf, so the delays run 1, 2,
    /// …, 99, 0, 1, …, and the 100th chip of an area starts with no delay.
    /// </summary>
    public const int MAX_COIN=100;
    private int beforeSelectIndex = -1;
    /// <summary>
    /// Chip index used when the local player clicks a table area; -1 means no chip is selected, and
    /// PublicCodeOfBetChips then ignores the click. chipButtonClicked sets it, and disableBet
    /// clears it, as does checkCoinButton when the player cannot cover the first chip.
    /// </summary>
    private int currentSelectIndex = -1;
    public GameObject deskPanel, chipPanel, betText;
    public GameObject doubleBetButton;
    public GameObject betButton;
    /// <summary>
    /// Replay table indexed [area, chip index], holding how many chips of each value betPrevAnalyse
    /// split the player's own area total into; it is allocated in checkRoomList once the chip count
    /// is known, and betPrev reads it.
    /// </summary>
    public long[,] prevBetInfo;
    public long[,] prevBetDoubleInfo;
    public List<GameObject> chipButtonsList = new List<GameObject>();

    /// <summary>
    /// Every totals list uses indices 0 to 4 for the five betting areas and index 5 for their sum,
    /// so Awake seeds six zeros. areaTotalCoins and myAreaTotalCoins are the shown totals, raised
    /// as soon as a chip is placed.
    /// </summary>
    public List<long> areaTotalCoins = new List<long>();
    public List<long> myAreaTotalCoins = new List<long>();
    /// <summary>
    /// The real_ lists hold confirmed amounts: the player's live bets enter them only through
    /// checkSelfCoin with result 0, while other players' bets, restored chips and replayed own bets
    /// enter them directly.
    /// </summary>
    public List<long> real_areaTotalCoins = new List<long>();
    public List<long> real_myAreaTotalCoins = new List<long>();
    public List<long> server_areaTotalCoins = new List<long>();
    public List<long> server_myAreaTotalCoins = new List<long>();
    public List<GameObject> totalChipsLabelsArray = new List<GameObject>();
    public List<GameObject> myChipsLabelsArray = new List<GameObject>();
    /// <summary>
    /// One list of chip GameObjects per area, five in all, built in initChipsList; used to fly or
    /// destroy every chip of an area at round end.
    /// </summary>
    public List<ArrayList> chipsIconList = new List<ArrayList>();
    /// <summary>
    /// Last chip button chosen, kept across rounds so enabledAvailableChipButtons can restore the
    /// highlight; checkFirstLastBetSelect first sets it from the player's gold.
    /// </summary>
    private int currentSelectChip = -1;
    /// <summary>
    /// Budgets for checkCoinButton: selfMaxBet is the local player's gold and maxBet the banker's
    /// gold, or -1 when there is no banker, which skips the banker limit.
    /// </summary>
    private long selfMaxBet, maxBet;
    public GameObject betPrevButton;
    private BaccaratBrightLampManager brightLampManager = null;
    private SocketHandler socketHandler;
    public UILabel goldLabel;
    public UILabel gemLabel;
    public UILabel jackpotLabel;
    public GameObject chipObjPrefab;
    public GameObject chipObjBtnPrefab;
    public GameObject allChipLabel;
    public GameObject selfChipLabel;

    /// <summary>
    /// Sprite depth for chips thrown during a round, drawn above the depth 1000 used for chips
    /// restored by handleBottomPour.
    /// </summary>
    int count = 1200;

    public long playerGolds
    {
        set
        {
            // Gold is only shown on iPhone; on other platforms the bound value is dropped.
            if(Base.IOS_IPHONE)
            {
                goldLabel.text = NumberUtil.formatAddDou(value.ToString());
            }
        }
    }

    public long playerGems
    {
        set
        {
            if(Base.IOS_IPHONE)
            {
                gemLabel.text = NumberUtil.formatAddDou(value.ToString());
            }
        }
    }

    public string setLottery
    {
        set
        {
            jackpotLabel.text = NumberUtil.formatAddDou(value);
        }
    }

    //------------------------------------------------------
    void Awake()
    {
        socketHandler = ByteSocketHanler.onlyone.GetComponent<SocketHandler>();
        // Six slots per list, five areas plus the total at index 5; clearTotalLabels and
        // checkCoinButton index up to 5, so these slots must exist before any bet arrives.
        for (int i = 0; i < 6; i++)
        {
            myAreaTotalCoins.Add(0);
            areaTotalCoins.Add(0);
            real_myAreaTotalCoins.Add(0);
            real_areaTotalCoins.Add(0);
        }

        checkRoomList();
    }
    //-------------------------------------------------------
    void checkRoomList()
    {
        // The channel info may not be loaded yet, so this re-queues itself through FrameDelayCall
        // with a delay of 10 until it appears; readSettings waits the same way.
        if(RoomData.currentChannelInfo == null) { 
            FrameDelayCall.Add(checkRoomList, 10, this);
            return;
        }

        checkFirstLastBetSelect();
            // One row per betting area and one column per chip value, sized from the channel, so
            // both tables must be rebuilt if coinsList changes length.
            prevBetInfo = new long[5, RoomData.currentChannelInfo.coinsList.Count];
            prevBetDoubleInfo = new long[5, RoomData.currentChannelInfo.coinsList.Count];
    }

	//-------------------------------------------------------
	void Start () {
        // readSettings may put off building the buttons if the channel is still missing, while the
        // chip lists and labels are built at once either way.
        readSettings();
        initChipsList();
        initChipsLabel();
        brightLampManager = gameObject.GetComponent<BaccaratBrightLampManager>();

        if (Base.IOS_IPHONE)
        {
            // Binding ties source properties to the setters above by their names as strings, so
            // renaming playerGolds, playerGems or setLottery stops the updates without a compile
            // error.
            Binding.bind(HallInfo.instance.player, this, new Hashtable { 
                { "golds", "playerGolds" }, 
                { "gem", "playerGems" } 
            });
        }

        Binding.bind(HallInfo.instance.currentRoomInfo, this, new Hashtable {
            { "lottery", "setLottery" }
        });
	}

    void readSettings()
    {
        if (RoomData.currentChannelInfo == null)
        {
            FrameDelayCall.Add(readSettings, 10, this);
            return;
        }

        // Creates one button per configured chip, laid out left to right at start x + step × i;
        // with a step of 80, the third button (i = 2) sits 160 to the right of the first.
        for (int i = 0; i < RoomData.currentChannelInfo.coinsList.Count; i++)
        {
            // iPhone gets at most five buttons; only trailing indices are skipped, so positions in
            // chipButtonsList still equal coinsList indices.
            if (Base.IOS_IPHONE && i >= 5)
            {
                continue;
            }

            GameObject chipObj = Instantiate(chipObjBtnPrefab) as GameObject;
            chipButtonsList.Add(chipObj);
            chipObj.transform.parent = chipPanel.transform;
            chipObj.transform.localPosition = new Vector3(BaccaratGameConfigs.chipButtonStartPos.x + BaccaratGameConfigs.chipButtonStep * i,
                                                            BaccaratGameConfigs.chipButtonStartPos.y,
                                                            BaccaratGameConfigs.chipButtonStartPos.z);

            chipObj.transform.localScale = new Vector3(1, 1, 1);
            BaccaratGameChipButton gambleChipButton = chipObj.GetComponent<BaccaratGameChipButton>();
            // The button starts disabled; enabledAvailableChipButtons turns it on when betting
            // opens.
            gambleChipButton.setIndex(i);
            gambleChipButton.showChipCredit(RoomData.currentChannelInfo.coinsList[i]);
            gambleChipButton.setEnableClick(false, false);
            gambleChipButton.showSelectEffect(false);
        }
    }

    public void initChipsList(){
        for(int i = 0; i < 5; i++){
            ArrayList emptyTempArray = new ArrayList();
            chipsIconList.Add(emptyTempArray);
        }
    }

    public void initChipsLabel(){
        for(int i = 0 ; i < 5 ; i++){
            GameObject allLabelObj = Instantiate(allChipLabel) as GameObject;
            allLabelObj.transform.parent = chipPanel.transform;

            // On a platform that is neither iPhone, iPad nor PC, the prefab's own scale is kept.
            if (Base.IOS_IPHONE)
            {
                allLabelObj.transform.localScale = new Vector3(26, 26, 1);
            }
            else if(Base.IOS_IPAD || Base.PC)
            {
                allLabelObj.transform.localScale = new Vector3(19, 18, 1);
            }

            // Depth 99999 keeps these labels above every chip sprite, which use 1000 or 1200.
            allLabelObj.GetComponent<UILabel>().depth = 99999;
            totalChipsLabelsArray.Add(allLabelObj);


            GameObject selfLabelObj = Instantiate(selfChipLabel) as GameObject;
            selfLabelObj.transform.parent = chipPanel.transform;

            if (Base.IOS_IPHONE)
            {
                selfLabelObj.transform.localScale = new Vector3(25, 25, 1);
            }
            else if(Base.IOS_IPAD || Base.PC)
            {
                selfLabelObj.transform.localScale = new Vector3(19, 18, 1);
            }

            selfLabelObj.GetComponent<UILabel>().depth = 99999;
            myChipsLabelsArray.Add(selfLabelObj);
        }
        // Label slot i is placed at area i's position, in the order player, player pair, banker
        // pair, banker, tie; the bet methods index these lists by areaID.
        totalChipsLabelsArray[0].transform.localPosition = BaccaratGameConfigs.allChipLabelPlayerPos;
        totalChipsLabelsArray[1].transform.localPosition = BaccaratGameConfigs.allChipLabelPlayerPairPos;
        totalChipsLabelsArray[2].transform.localPosition = BaccaratGameConfigs.allChipLabelBankerPairPos;
        totalChipsLabelsArray[3].transform.localPosition = BaccaratGameConfigs.allChipLabelBankerPos;
        totalChipsLabelsArray[4].transform.localPosition = BaccaratGameConfigs.allChipLabelTiePos;

        myChipsLabelsArray[0].transform.localPosition = BaccaratGameConfigs.selfChipLabelPlayerPos;
        myChipsLabelsArray[1].transform.localPosition = BaccaratGameConfigs.selfChipLabelPlayerPairPos;
        myChipsLabelsArray[2].transform.localPosition = BaccaratGameConfigs.selfChipLabelBankerPairPos;
        myChipsLabelsArray[3].transform.localPosition = BaccaratGameConfigs.selfChipLabelBankerPos;
        myChipsLabelsArray[4].transform.localPosition = BaccaratGameConfigs.selfChipLabelTiePos;
    }

    /// <summary>
    /// Rebuilds the chips already on the table. The outer list is indexed by area, each inner list
    /// by the server's chip index, and each value is a chip count. For example, an inner list [0,
    /// 3] at outer index 2 adds three chips to area 2, each of the value mapped from server index
    /// 1.
    /// </summary>
    public void handleBottomPour(ArrayList bottomPourArrayList){
        if(bottomPourArrayList == null)return;

        for(int i = 0; i < bottomPourArrayList.Count; i++)
        {
            ArrayList tempChipsTable=bottomPourArrayList[i] as ArrayList;
            for (int j = 0; j < tempChipsTable.Count; j++)
            {
                int tempChipsNumberInInt = System.Convert.ToInt32(tempChipsTable[j]);

                if(tempChipsNumberInInt != 0)
                {
                    // Converts server chip index j into a local coinsList index.
                    int coinColorIndex = getCoinColorIndex(j);
                    for (int k = 0; k < tempChipsNumberInInt; k++)
                    {
                        GameObject chipObj = Instantiate(chipObjPrefab) as GameObject;
                        chipObj.GetComponent<UISprite>().depth = 1000;
                        chipObj.transform.parent = chipPanel.transform;
                        chipObj.transform.localScale = new Vector3(19, 18, 1);
                        chipObj.GetComponent<BaccaratChip>().atArea(i, coinColorIndex);
                        // -3 tags chips restored here, as distinct from -2 on the local player's
                        // own thrown chips.
                        chipObj.GetComponent<BaccaratChip>().fromSeatIndex = -3;
                        // After each chip, the area total and its confirmed copy are equal; the
                        // grand total at index 5 and the player's own totals are not touched here.
                        real_areaTotalCoins[i] = areaTotalCoins[i] += RoomData.currentChannelInfo.coinsList[coinColorIndex];
                        chipsIconList[i].Add(chipObj);
                    }
                }
            }

            // An area with no chips keeps its previous label text.
            if(areaTotalCoins[i] != 0)
                totalChipsLabelsArray[i].GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(areaTotalCoins[i]+"" , 7);
        }
    }

    public void allCoinToSeat()
    {
        foreach (ArrayList tempArrayList in chipsIconList)
        {
            foreach (GameObject chipObj in tempArrayList)
            {
                // Sends every chip on the table back through getBack, whatever the round's
                // outcome.
                chipObj.GetComponent<BaccaratChip>().getBack();
            }
        }
    }

    //--------------------------------------
    public void enabledAvailableChipButtons(bool isGaming = false)
    {
        Debug.Log("enabledAvailableChipButtons");
        betText.SetActive(true);

        if (betPrevButton != null)
            betPrevButton.SetActive(true);

        if (Base.IOS_IPHONE)
        {
            doubleBetButton.SetActive(true);
            betButton.SetActive(true);
        }
        // The limits are re-read here each time betting opens, from the current gold values.
        selfMaxBet = BaccaratPlayerData.GetInstance().selfPlayer.golds;
        if (BaccaratPlayerData.GetInstance().bankerPlayer != null)
        {
            maxBet = BaccaratPlayerData.GetInstance().bankerPlayer.golds;
        }
        else
        {
            maxBet = -1;
        }
        foreach (GameObject chipButtonObj in chipButtonsList)
        {
            chipButtonObj.GetComponent<BaccaratGameChipButton>().setEnableClick(true, isGaming);
        }
        // Restores the remembered chip, clamped to the last button: with 5 buttons a remembered 7
        // becomes 4, and -1 stays -1, which only clears highlights. checkCoinButton then steps the
        // selection down if that chip no longer fits.
        chipButtonClicked(Mathf.Min(currentSelectChip, chipButtonsList.Count - 1));
        checkCoinButton();
    }

    public void checkFirstLastBetSelect()
    {
        if(RoomData.currentChannelInfo != null)
        {
            long gold = UserData.gold;

            int i;

            // Scans from the largest chip down to index 1 for the first value the player can
            // cover, then selects the chip one below it. With coinsList [100, 1000, 10000] and
            // 20000 gold, i = 2 passes and chip 1 is chosen; with 500 gold the loop ends at i = 0
            // and chip 0 is chosen.
            for(i = RoomData.currentChannelInfo.coinsList.Count - 1; i>0; i--)
            {
                if (RoomData.currentChannelInfo.coinsList[i] <= gold)
                    break;
            }
            currentSelectChip =  i == 0 ? 0 : i-1;    
        }
        else
        {
            // Retries later while the channel info is missing, with no owner object passed.
            FrameDelayCall.Add(checkFirstLastBetSelect, 10, null);
        }   
        
    }
    //--------------------------------------
    public void chipButtonClicked(int index)
    {
        // Sets both selection fields and moves the highlight. Index -1 clears the highlight and
        // blocks table clicks, while currentSelectChip keeps its old value.
        beforeSelectIndex = index;
        currentSelectIndex = index;
        disableAllEffect();
        if (index != -1)
        {
            chipButtonsList[index].GetComponent<BaccaratGameChipButton>().showSelectEffect(true);
            currentSelectChip = index;
        }

    }
    //--------------------------------------
    public void disableAllEffect()
    {
        foreach (GameObject chipButtonObj in chipButtonsList)
        {
            chipButtonObj.GetComponent<BaccaratGameChipButton>().showSelectEffect(false);
        }
    }
    public void darkChip(int index){
        chipButtonsList[index].GetComponent<BaccaratGameChipButton>().showColor(false);
    }
    //--------------------------------------
    public void disableBet()
    {
        // Ends the betting phase. The labels switch to the confirmed real_ totals, so chips not
        // yet confirmed drop out of the figures. The player's own totals are saved for replay, and
        // all buttons are disabled.
        Debug.Log("DISABLE BET");
        betText.SetActive(false);
        if (betPrevButton != null)
            betPrevButton.SetActive(false);
        // Guards against a call before initChipsLabel has filled the label lists.
        if (totalChipsLabelsArray.Count > 2)
        {
            for (int i = 0; i < 5; i++)
            {
                totalChipsLabelsArray[i].GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(real_areaTotalCoins[i] + "" , 7);
                myChipsLabelsArray[i].GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(real_myAreaTotalCoins[i] + "", 7);
            }
        }
        // Must run while myAreaTotalCoins still holds this round's own bets, that is, before
        // cleanData zeros them.
        betPrevAnalyse();
        currentSelectIndex = -1;
        disableChipButtons(true);
    }
    //--------------------------------------
    public void cleanData()
    {
        // DestroyImmediate removes the chips at once, so the lists can be cleared in the same
        // call.
        foreach (ArrayList tempArrayList in chipsIconList)
        {
            foreach (GameObject chipObj in tempArrayList)
            {
                if (chipObj != null)
                    DestroyImmediate(chipObj);
            }
            tempArrayList.Clear();
        }
        clearTotalLabels();
    }
    //--------------------------------------
    public void clearTotalLabels()
    {
        for (int i = 0; i < 5; i++)
        {
            // The two lines together zero all four lists for the area; either line alone misses
            // one list.
            real_myAreaTotalCoins[i] = myAreaTotalCoins[i] = areaTotalCoins[i] = 0;
            real_myAreaTotalCoins[i] = myAreaTotalCoins[i] = real_areaTotalCoins[i] = 0;
            totalChipsLabelsArray[i].GetComponent<UILabel>().text = "";
            myChipsLabelsArray[i].GetComponent<UILabel>().text = "";
        }
        // The same for the grand totals at index 5, which have no label.
        real_myAreaTotalCoins[5] =myAreaTotalCoins[5] = areaTotalCoins[5] = 0;
        real_myAreaTotalCoins[5] = myAreaTotalCoins[5] = real_areaTotalCoins[5] = 0;
    }
    //--------------------------------------
    private void PublicCodeOfBetChips(int areaID, int coinIndex, bool isSendBet)
    {
        // Places one chip of coinsList[coinIndex] for the local player. The guards run in order:
        // no chip selected, betting closed (betText hidden), countdown over, the player's seat
        // position is 0, or the bet would put the player on both Player and Banker. Only the last
        // three show a message.
        if (coinIndex <= -1)
        {
            return;
        }
        if (!betText.activeSelf)
        {
            return;
        }
        if (!GameClock.isCountingDown)
        {
            ShowBoard("noTimeBet");
            return;
        }
        else if (((GardeVio.PelteNo.Player)BaccaratPlayerData.GetInstance().playerTable[UserData.username]).pos == 0)
        {
            ShowBoard("bankerCantBet");
            return;
        }
        else if ((areaID == BaccaratGameConfigs.CHIP_BET_PLAYER && myAreaTotalCoins[BaccaratGameConfigs.CHIP_BET_BANKER] > 0) || 
             (areaID == BaccaratGameConfigs.CHIP_BET_BANKER && myAreaTotalCoins[BaccaratGameConfigs.CHIP_BET_PLAYER] > 0))
        {
            ShowBoard("CantBetPlayerAndBanker");
            return;
        }
        if (brightLampManager == null)
        {
            brightLampManager = gameObject.GetComponent<BaccaratBrightLampManager>();
        }
        GameObject chipObj = Instantiate(chipObjPrefab) as GameObject;
        chipObj.GetComponent<UISprite>().depth = count;
        chipObj.transform.parent = chipPanel.transform;
        chipObj.transform.localScale = new Vector3(19, 18, 1);
        chipObj.GetComponent<BaccaratChip>().fromSeatIndex = -2;
        // The chip starts its flight from the chosen button's position.
        chipObj.GetComponent<BaccaratChip>().Bet(coinIndex, areaID, chipButtonsList[coinIndex].transform.localPosition, 
            brightLampManager.checkIsBrightUser(UserData.username));

        // The server gets its own chip index from coinsIndexList, the reverse of the mapping in
        // getCoinColorIndex. The totals below rise before any reply, and checkSelfCoin handles
        // confirmation or rollback.
        if(isSendBet)
            socketHandler.sendBet(RoomData.currentChannelInfo.coinsIndexList[coinIndex], areaID);
        chipsIconList[areaID].Add(chipObj);

        areaTotalCoins[areaID] += RoomData.currentChannelInfo.coinsList[coinIndex];
        myAreaTotalCoins[areaID] += RoomData.currentChannelInfo.coinsList[coinIndex];

        areaTotalCoins[5] += RoomData.currentChannelInfo.coinsList[coinIndex];
        myAreaTotalCoins[5] += RoomData.currentChannelInfo.coinsList[coinIndex];

        totalChipsLabelsArray[areaID].GetComponent<UILabel>().text = "$" + 
            NumberUtil.formatLongNumber(areaTotalCoins[areaID] + "", 7);
        myChipsLabelsArray[areaID].GetComponent<UILabel>().text = "$" + 
            NumberUtil.formatLongNumber(myAreaTotalCoins[areaID]+"", 7);
        // Less room is left now, so larger chips may be disabled or the selection moved down.
        checkCoinButton();
    }

    public void tableAreaClicked(int areaID)
    {
        PublicCodeOfBetChips(areaID,currentSelectIndex,true);
    }//--------------------------------------
    /// <summary>
    /// Redraws one of the local player's own bets without guards or a network send, and counts it
    /// as confirmed at once by also raising the real_ totals; checkCoinButton is not run.
    /// </summary>
    public void selfLastBet(int areaID,int coinIndex){
        GameObject chipObj = Instantiate(chipObjPrefab) as GameObject;
        chipObj.GetComponent<UISprite>().depth = count;
        chipObj.transform.parent = chipPanel.transform;
        chipObj.transform.localScale = new Vector3(19, 18, 1);
        chipObj.GetComponent<BaccaratChip>().fromSeatIndex = -2;
        chipObj.GetComponent<BaccaratChip>().Bet(coinIndex, areaID, 
            chipButtonsList[coinIndex].transform.localPosition, 
            brightLampManager.checkIsBrightUser(UserData.username));
        chipsIconList[areaID].Add(chipObj);

        areaTotalCoins[areaID] += RoomData.currentChannelInfo.coinsList[coinIndex];
        myAreaTotalCoins[areaID] += RoomData.currentChannelInfo.coinsList[coinIndex];

        areaTotalCoins[5] += RoomData.currentChannelInfo.coinsList[coinIndex];
        myAreaTotalCoins[5] += RoomData.currentChannelInfo.coinsList[coinIndex];

        real_areaTotalCoins[areaID] += RoomData.currentChannelInfo.coinsList[coinIndex];
        real_myAreaTotalCoins[areaID] += RoomData.currentChannelInfo.coinsList[coinIndex];
        real_areaTotalCoins[5] += RoomData.currentChannelInfo.coinsList[coinIndex];
        real_myAreaTotalCoins[5] += RoomData.currentChannelInfo.coinsList[coinIndex];
        totalChipsLabelsArray[areaID].GetComponent<UILabel>().text = "$" 
            + NumberUtil.formatLongNumber(areaTotalCoins[areaID]+"", 7);
        myChipsLabelsArray[areaID].GetComponent<UILabel>().text = "$" 
            + NumberUtil.formatLongNumber(myAreaTotalCoins[areaID]+"", 7);
    }

    /// <summary>
    /// Draws another player's chip flying from their seat; colorIndex is a coinsList index. Only
    /// the table totals move, but the player's own label is rewritten with its unchanged value.
    /// </summary>
    private void PublicCodeOfAnotherBet(int seatIndex, int betChipIndex, int areaID, bool isShowSparks, int colorIndex)
    {
        GameObject chipObj = Instantiate(chipObjPrefab) as GameObject;

        chipObj.GetComponent<UISprite>().depth = count;
        chipObj.transform.parent = chipPanel.transform;
        chipObj.transform.localScale = new Vector3(19, 18, 1);
        chipObj.GetComponent<BaccaratChip>().Bet(colorIndex, areaID, seatIndex, isShowSparks);

        areaTotalCoins[areaID] += RoomData.currentChannelInfo.coinsList[colorIndex];
        areaTotalCoins[5] += RoomData.currentChannelInfo.coinsList[colorIndex];
        real_areaTotalCoins[areaID] += RoomData.currentChannelInfo.coinsList[colorIndex];
        real_areaTotalCoins[5] += RoomData.currentChannelInfo.coinsList[colorIndex];

        chipsIconList[areaID].Add(chipObj);

        totalChipsLabelsArray[areaID].GetComponent<UILabel>().text = "$" 
            + NumberUtil.formatLongNumber(areaTotalCoins[areaID] + "", 7);
        myChipsLabelsArray[areaID].GetComponent<UILabel>().text = "$" 
            + NumberUtil.formatLongNumber(myAreaTotalCoins[areaID] + "", 7);
        checkCoinButton();
    }

    public void anotherBet(int seatIndex, int betChipIndex, int areaID, bool isShowSparks = false)
    {
        // Live bets carry the server's chip index, so it is mapped first.
        PublicCodeOfAnotherBet(seatIndex, betChipIndex, areaID, isShowSparks, getCoinColorIndex(betChipIndex));
    }

    public void anotherLastBet(int seatIndex, int betChipIndex, int areaID, bool isShowSparks = false)
    {
        // Here the index is used directly as a coinsList index.
        PublicCodeOfAnotherBet(seatIndex, betChipIndex, areaID, isShowSparks, betChipIndex);
    }

    private void ShowBoard(string content)
    {
        // content is a language-pack key; on platforms other than iPhone and iPad no message is
        // shown.
        if (Base.IOS_IPHONE)
        {
            GameIPHONEMessageShowBoard.showBoard(LangPack.getLang(content));
        }
        else if(Base.IOS_IPAD)
        {
            GameMessageBoxBuilder.show(deskPanel, LangPack.getLang(content));
        }
    }

    //--------------------------------------
    public void checkSelfCoin(int result, int coinIndex, int area)
    {
        // Result 0 means the bet stands, and only the real_ totals rise, since the shown totals
        // were raised when the chip was placed. Any other result shows the message keyed
        // betCoinResult plus the code (result 2 gives betCoinResult2) and subtracts the amount
        // from the shown totals; the chip sprite stays on the table. Amounts come from
        // RoomData.coinsList.
        if (result == 0)
        {
            real_areaTotalCoins[area] += RoomData.coinsList[coinIndex];
            real_areaTotalCoins[5] += RoomData.coinsList[coinIndex];
            real_myAreaTotalCoins[area] += RoomData.coinsList[coinIndex];
            real_myAreaTotalCoins[5] += RoomData.coinsList[coinIndex];
        }
        else
        {
            ShowBoard("betCoinResult"+result);
                areaTotalCoins[area] -=  RoomData.coinsList[coinIndex];
                myAreaTotalCoins[area] -=  RoomData.coinsList[coinIndex];
                areaTotalCoins[5] -=  RoomData.coinsList[coinIndex];
                myAreaTotalCoins[5] -=  RoomData.coinsList[coinIndex];
            totalChipsLabelsArray[area].GetComponent<UILabel>().text = "$"
                + NumberUtil.formatLongNumber(areaTotalCoins[area] + "", 7);
            myChipsLabelsArray[area].GetComponent<UILabel>().text = "$" + 
                    NumberUtil.formatLongNumber(myAreaTotalCoins[area] + "", 7);
        }
    }

    public void flyCoins()
    {
        // The coroutine is started by its name as a string, so renaming delayFlyCoins breaks this
        // call only at run time.
        StartCoroutine("delayFlyCoins");
    }

    public IEnumerator delayFlyCoins()
    {
        // Chips start moving 1.5 seconds after flyCoins is called.
        yield return new WaitForSeconds(1.5f);
        BaccaratAccountData accountData = gameObject.GetComponent<BaccaratGameSceneManager>().accountData;
        // Each pair area goes to the players if it won, otherwise to the banker.
        if(accountData.playerPairWin)
        {
            coinsToSelf(BaccaratGameConfigs.CHIP_BET_PLAYER_P);
        }
        else
        {
            coinsToBanker(BaccaratGameConfigs.CHIP_BET_PLAYER_P);
        }
        if (accountData.bankerPairWin)
        {
            coinsToSelf(BaccaratGameConfigs.CHIP_BET_BANKER_P);
        }
        else
        {
            coinsToBanker(BaccaratGameConfigs.CHIP_BET_BANKER_P);
        }
        // On a tie, Player and Banker chips return to the players along with the tie chips;
        // otherwise each main area goes by its own flag, and tie chips go to the banker.
        if (accountData.tieWin)
        {
            coinsToSelf(BaccaratGameConfigs.CHIP_BET_TIE);
            coinsToSelf(BaccaratGameConfigs.CHIP_BET_PLAYER);
            coinsToSelf(BaccaratGameConfigs.CHIP_BET_BANKER);
        }
        else
        {
            if (accountData.playerWin)
            {
                coinsToSelf(BaccaratGameConfigs.CHIP_BET_PLAYER);
            }
            else
            {
                coinsToBanker(BaccaratGameConfigs.CHIP_BET_PLAYER);
            }
            if (accountData.bankerWin)
            {
                coinsToSelf(BaccaratGameConfigs.CHIP_BET_BANKER);
            }
            else
            {
                coinsToBanker(BaccaratGameConfigs.CHIP_BET_BANKER);
            }
            coinsToBanker(BaccaratGameConfigs.CHIP_BET_TIE);
        }
    }
    //--------------------------------------
    void checkCoinButton()
    {
        if (maxBet != -1)
        {
            // Banker exposure is the Player/Banker imbalance plus 12 times each pair total plus 9
            // times the tie total. Example: player 5000, banker 2000, player pair 100, tie 200
            // gives 3000 + 1200 + 1800 = 6000, and with maxBet 10000, diffCoins is 4000.
            long uneven = (areaTotalCoins[BaccaratGameConfigs.CHIP_BET_PLAYER]
                - areaTotalCoins[BaccaratGameConfigs.CHIP_BET_BANKER]);

            if(uneven < 0)
                uneven =-uneven;

            uneven = uneven + areaTotalCoins[BaccaratGameConfigs.CHIP_BET_BANKER_P] * 12
                + areaTotalCoins[BaccaratGameConfigs.CHIP_BET_PLAYER_P] * 12
                + areaTotalCoins[BaccaratGameConfigs.CHIP_BET_TIE] * 9;
            long diffCoins = maxBet - uneven;

            if (diffCoins < 0)
            {
                disableChipButtons(false);
            }
            else
            {
                checkCanBetButton(diffCoins);
            }
        }
        // The self check runs even when the banker check has already disabled everything;
        // checkCanBetButton only disables, so the two limits combine. Example: 3000 gold with 2500
        // already bet leaves 500, and if coinsList[0] is 1000, every button goes off and the
        // selection is cleared.
        long diffSelfCoins = selfMaxBet-myAreaTotalCoins[5];
        if (diffSelfCoins < RoomData.currentChannelInfo.coinsList[0])
        {
            disableChipButtons(false);
            currentSelectIndex = -1;
        }
        else
        {
            checkCanBetButton(diffSelfCoins);
        }
    }
    /// <summary>
    /// Holds the latest argument for the retry; a newer failure overwrites one still pending.
    /// </summary>
    long delayCallDiffCoins;
    void dealyCheckCanBetButton()
    {
        checkCanBetButton(delayCallDiffCoins);
    }

    /// <summary>
    /// Walks the buttons from the largest down and disables each whose chip value is at least
    /// diffCoins. A selected chip that gets disabled moves the selection one step down, so the walk
    /// lowers it until it lands on a kept chip. With coinsList [100, 1000, 10000], diffCoins 5000
    /// and chip 2 selected, chip 2 goes off and chip 1 is selected. At i = 0 the selection becomes
    /// -1.
    /// </summary>
    void checkCanBetButton(long diffCoins)
    {
        try
        {
            for (int i = chipButtonsList.Count-1; i>=0; i--)
            {
                // Buttons past the end of coinsList are switched off.
                if (i >= RoomData.currentChannelInfo.coinsList.Count)
                {
                    chipButtonsList[i].GetComponent<BaccaratGameChipButton>().setEnableClick(false, false);
                    chipButtonsList[i].GetComponent<BaccaratGameChipButton>().showSelectEffect(false);
                }
                else
                {
				
                    // On iPhone, buttons above index 4 are left untouched.
                    if ( Base.IOS_IPHONE && i > 4)
                        continue;
				
                    if (diffCoins <= (int)RoomData.currentChannelInfo.coinsList[i])
                    {
                        if (currentSelectIndex > i - 1)
                        {
                            chipButtonClicked(i - 1);
                        }
                        chipButtonsList[i].GetComponent<BaccaratGameChipButton>().setEnableClick(false, false);
                        chipButtonsList[i].GetComponent<BaccaratGameChipButton>().showSelectEffect(false);
                    }
                    
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any exception is logged, and the whole pass is retried after a delay of 10.
            Debug.LogException(ex);
            delayCallDiffCoins = diffCoins;
            FrameDelayCall.Add(dealyCheckCanBetButton, 10);
        }
    }
    //--------------------------------------
    void betAuto(int areaID, int coinIndex)
    {
        PublicCodeOfBetChips(areaID,coinIndex,true);
    }
    /// <summary>
    /// Splits each area's own total into chip counts, largest value first. With coinsList [100,
    /// 1000, 10000, 100000] and 12300 on an area: 0 × 100000, 1 × 10000 (2300 left), 2 × 1000 (300
    /// left), then 3 × 100. Any remainder below the smallest chip is dropped. Except on iPad, only
    /// the first four chip values are used.
    /// </summary>
    public void betPrevAnalyse()
    {
        if (prevBetInfo == null || myAreaTotalCoins.Count != 6)
        {
            return;
        }
        if(RoomData.currentChannelInfo == null)
        {
            // With the channel missing, this schedules betDoublePrev instead of repeating the
            // analysis.
            FrameDelayCall.Add(betDoublePrev, 11, this);
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            long prevBetValue = myAreaTotalCoins[i];
            for (int j = RoomData.currentChannelInfo.coinsList.Count; j > 0; j--)
            {
                if (!Base.IOS_IPAD && j > 4)
                    continue;
            	long prevValue = prevBetValue / RoomData.currentChannelInfo.coinsList[j-1];
                prevBetValue %= RoomData.currentChannelInfo.coinsList[j-1];
                prevBetInfo[i, j-1] = prevValue;
                prevBetDoubleInfo[i, j-1] = prevValue;
            }
        }
    }
    //--------------------------------------
    public void coinsToBanker(int areaID)
    {
        // Queues getBackBoss for each chip with delays 1, 2, 3 … wrapped by MAX_COIN, so chips
        // leave one after another; null entries are skipped and do not advance the delay.
        int temp = 0;
        foreach (GameObject chipObj in chipsIconList[areaID])
        {
            if (chipObj != null)
            {
                temp++;
                FrameDelayCall.Add(chipObj.GetComponent<BaccaratChip>().getBackBoss, (1 * temp)%MAX_COIN, 
                    chipObj.GetComponent<BaccaratChip>());
            }
        }
    }
    public void coinsToSelf(int areaID)
    {
        // Same staggering as coinsToBanker, but each chip returns through getBack.
        int temp = 0;
        foreach (GameObject chipObj in chipsIconList[areaID])
        {
            if (chipObj != null)
            {
                temp++;
                FrameDelayCall.Add(chipObj.GetComponent<BaccaratChip>().getBack, (1*temp)%MAX_COIN, 
                    chipObj.GetComponent<BaccaratChip>());
            }
        }	
    }
    //--------------------------------------
    public void moveLabelToDeskPanel()
    {
        // Setting transform.parent keeps world position, so the labels stay put on screen while
        // their local coordinates change.
        foreach (GameObject gameObj in totalChipsLabelsArray)
        {
            gameObj.transform.parent = deskPanel.transform;
        }
        foreach (GameObject gameObj in myChipsLabelsArray)
        {
            gameObj.transform.parent = deskPanel.transform;
        }
    }
    public void moveLabelToChipPanel()
    {
        // Also reparents to deskPanel, by calling moveLabelToDeskPanel.
        moveLabelToDeskPanel();
    }
    //--------------------------------------
    public void betPrev()
    {
        // Replays the counts from betPrevAnalyse as live bets through betAuto, so each chip passes
        // the full guard list and is sent to the server; a chip a guard rejects is skipped.
        if (prevBetInfo == null) return;
        for (int k = 0; k < 5; k++)
        {
            for (int j = RoomData.currentChannelInfo.coinsList.Count; j > 0; j--)
            {
                if (!Base.IOS_IPAD && j>4)
                    continue;
                // Each call also runs checkCoinButton, which can disable buttons and move the
                // selection, but these calls pass their own chip index.
                for(int i = 0; i < prevBetInfo[k,j-1]; i ++)
                {
                    betAuto(k, j-1);
                }
            }
        }
    }
    //--------------------------------------
    public void betDoublePrev()
    {
        // Checks the tables and channel info, then replays the previous bet once through betPrev.
        if (prevBetInfo == null || prevBetDoubleInfo == null || RoomData.currentChannelInfo == null ||RoomData.currentChannelInfo.coinsList == null)
            return; 
        betPrev();
    }
    //--------------------------------------
    public void disableChipButtons(bool isGaming = false)
    {
        // Leaves currentSelectIndex as it is; disableBet and checkCoinButton clear it where
        // needed.
        if (Base.IOS_IPHONE)
        {
            doubleBetButton.SetActive(false);
            betButton.SetActive(false);
        }

        foreach (GameObject chipButtonObj in chipButtonsList)
        {
            chipButtonObj.GetComponent<BaccaratGameChipButton>().setEnableClick(false, isGaming);
            chipButtonObj.GetComponent<BaccaratGameChipButton>().showSelectEffect(false);
        }
    }

    int getCoinColorIndex(int coinIndex)
    {
        // Maps a server chip index to a local coinsList index through coinsIndexListSort; an
        // unknown index gives -1.
        if(RoomData.currentChannelInfo.coinsIndexListSort.ContainsKey(coinIndex))
        {
            return RoomData.currentChannelInfo.coinsIndexListSort[coinIndex];
        }
        return -1;
    }
}
