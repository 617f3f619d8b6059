/*
 * Manages the chips on a four-area betting table. It builds denomination buttons from the current
 * channel's coin list, spawns a chip icon for each bet placed by this player or reported for
 * others, and keeps per-area totals with their labels. Two sets of totals are kept:
 * areaTotalCoins/myAreaTotalCoins change as soon as a bet is placed, while the real_ lists change
 * only when the server confirms a bet or reports one; slot 4 of each list holds the whole-table
 * sum. enabledAvailableChipButtons sets the betting limits, and checkCoinButton greys out
 * denominations that would go past them. disableBet breaks the player's stake down into chip
 * counts so that betPrev/betDoublePrev can replay it through betAuto.
 */
using System;
using UnityEngine;
using GardeVio.PelteNo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;



	/// <summary>
	/// 控制筹码的管理类。1.负责赔付金的大小处理。2.负责显示注入筹码数额处理。
	/// </summary>

public class GameChipManager :  MonoBehaviour {
	/// <summary>
	/// Every chip icon spawned here gets this value as its UISprite depth.
	/// </summary>
	public static int count = 1200;
	public GameObject chipButtonPrefab;
	public GameObject chipIconPrefab;
	public GameObject panel;
	public GameObject totalChipsLabelPrefab;
	public GameObject myChipsLabelPrefab;
	/// <summary>
	/// Set together with currentSelectIndex by chipButtonClicked and not read elsewhere in this
	/// class.
	/// </summary>
	private int beforeSelectIndex = -1;
	/// <summary>
	/// Index of the selected denomination; -1 means none, and tableAreaClicked then ignores area
	/// clicks; disableBet sets it back to -1.
	/// </summary>
	private int currentSelectIndex = -1;
    private int selfBetCoinListIndex;//自己所下注的buttonlist的位置
    /// <summary>
    /// Null until checkRoomList can size it from the channel's coin list, so betPrev and
    /// betPrevAnalyse return early before then.
    /// </summary>
    public long[,] prevBetInfo;//第一个0代表第几区，第二个代表多大的多少个
    public long[,] prevBetDoubleInfo;
    public GameObject betAgainButton;
    public GameObject betAgainDoubleButton;

	/// <summary>
	/// One fifth of this player's golds, set in enabledAvailableChipButtons; compared with
	/// myAreaTotalCoins[4] in checkCoinButton.
	/// </summary>
	private long selfMaxBet;
	/// <summary>
	/// Table-wide limit, compared with areaTotalCoins[4]; taken from the banker's golds, or from
	/// room config when there is no banker player.
	/// </summary>
	private long maxBet;
	SocketHandler socketHandler;
	/// <summary>
	/// Chip icons this player placed by clicking or by betAuto; cleared by cleanData.
	/// </summary>
	public ArrayList selfBetCoinsList=new ArrayList();
	public ArrayList chipButtonsList=new ArrayList();
	/// <summary>
	/// Four inner ArrayLists, one per area at index areaID - 1, holding every chip icon on that
	/// area including other players' chips.
	/// </summary>
	public ArrayList chipsIconList=new ArrayList();
	public ArrayList totalChipsLabelsArray=new ArrayList();
	public ArrayList myChipsLabelsArray=new ArrayList();
	/// <summary>
	/// Each of these four lists gets five entries in initChipsLabel, so no bet method may run
	/// before Start has completed.
	/// </summary>
	public List<long> areaTotalCoins = new List<long>();
	public List<long> myAreaTotalCoins = new List<long>();
    public List<long> real_areaTotalCoins = new List<long>();
    public List<long> real_myAreaTotalCoins = new List<long>();
    /// <summary>
    /// Last valid selection, kept so enabledAvailableChipButtons can restore it after disableBet
    /// has cleared currentSelectIndex.
    /// </summary>
    private int currentSelectChip = -1;
    private void Awake()
    {
        // Cached in Awake so the bet methods can call sendBet without looking it up again.
        socketHandler=ByteSocketHanler.onlyone.GetComponent<SocketHandler>();
        checkRoomList();
    }
	
    /// <summary>
    /// Waits for channel info by re-queuing itself through FrameDelayCall with a delay of 10 until
    /// RoomData.currentChannelInfo is set.
    /// </summary>
    void checkRoomList()
    {
        if (RoomData.currentChannelInfo == null)
        {
            FrameDelayCall.Add(checkRoomList, 10, this);
            return;
        }
        // Sized 4 areas by the number of denominations; betPrevAnalyse fills it and betPrev reads
        // it.
        prevBetInfo = new long[4, RoomData.currentChannelInfo.coinsList.Count];
        prevBetDoubleInfo = new long[4, RoomData.currentChannelInfo.coinsList.Count];
    }
	/// <summary>
	/// The order matters: buttons first, then labels and the five-slot totals, then the area lists,
	/// then the first chip is selected. If readSettings has to wait for channel info,
	/// chipButtonsList is still empty here, so chipButtonClicked(0) fails its range check and
	/// selects nothing.
	/// </summary>
	void Start () {
        readSettings();
        initChipsLabel();
        initChipsList();
        chipButtonClicked(0);
	}

    public void initChipsList()
    {
        // One chip list per table area; areaID 1 to 4 maps to index 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            chipsIconList.Add(new ArrayList());
        }
    }

    /// <summary>
    /// 根据settings生成筹码
    /// </summary>

	public void readSettings(){

        // Re-queues itself until channel info arrives, so the buttons may appear some frames after
        // Start.
        if (RoomData.currentChannelInfo == null)
        {
            FrameDelayCall.Add(readSettings, 10, this);
            return;
        }

       
		// One button per denomination, so a button's list index equals its coin index; on iPhone
		// only indices 0 to 4 are built, and since the skipped ones are trailing, the indices
		// still line up.
		for (int i=0;i<RoomData.currentChannelInfo.coinsList.Count;i++) {

            if (Base.IOS_IPAD)
            {

            }
            else if (Base.IOS_IPHONE)
            {
                if (i > 4)
                {
                    continue;
                }
            }
            //正常显示

            GameObject tempObj=(GameObject)(GameObject.Instantiate(chipButtonPrefab,
				                new Vector3(0, 0, 0),
				                Quaternion.identity
				                ));
                
            chipButtonsList.Add(tempObj);
            tempObj.transform.parent=panel.transform;
            // Buttons are laid out in a row; for example, i = 2 sits at chipButtonStartPos.x + 2 ×
            // chipButtonStep, raised 2 units above the start y, at z = -4.5.
            tempObj.transform.localPosition = new Vector3(GameConfigs.chipButtonStartPos.x + GameConfigs.chipButtonStep * i, GameConfigs.chipButtonStartPos.y + 2f, -4.5f);
            if (Base.IOS_IPAD)
            {
                tempObj.transform.localScale = new Vector3(240, 240, 1);
            }
            else if (Base.IOS_IPHONE)
            {
                tempObj.transform.localScale = new Vector3(1, 1, 1);
            }
      
            GameObject tempBtn = BGTools.FindChild(tempObj, "Button");
            // Stores the denomination index on the button's GameChipButton.
            tempBtn.GetComponent<GameChipButton>().index=i;
            
            // Buttons start out unclickable; enabledAvailableChipButtons turns them on when
            // betting opens.
            tempBtn.GetComponent<GameChipButton>().setEnableClick(false,false);
            // The caption is the abbreviated value, for example 5000 becomes "5K".
            BGTools.FindChild(tempObj, "creditLabel").GetComponent<UILabel>().text =changeCoinNumerToKWM(RoomData.currentChannelInfo.coinsList[i]);

		}

		                
	}


	/// <summary>
	/// 筹码button点击事件
	/// </summary>
	/// <param name="index">筹码的Button Index</param>
	public void chipButtonClicked(int index){
		
		// Both indices take the new value before the range check, so passing -1 leaves nothing
		// selected and no highlight shown. currentSelectChip changes only for an index that points
		// at an existing button.
		beforeSelectIndex=index;
		currentSelectIndex=index;
		disableAllEffect();
        // The highlight is turned on for the chosen button only after disableAllEffect has cleared
        // every other one.
        if (index != -1&&index<chipButtonsList.Count)
        {
            BGTools.FindChild((GameObject)chipButtonsList[index], "SelectStatu\u001Cs").GetComponent<GameChipSelectStatus>().setShow(true);
            currentSelectChip = index;
        }
       
		
	}
	
	/// <summary>
	/// 取消所有选择筹码状态。
	/// </summary>
	public void disableAllEffect(){
        // Hides the GameChipSelectStatus child of each button.
        foreach (GameObject t in chipButtonsList)
        {
			BGTools.FindChild(t,"SelectStatu\u001Cs").GetComponent<GameChipSelectStatus>().setShow(false);
		}
	}
    /// <summary>
    /// Calls showColor(false) on the given button's GameChipButton; the index must be inside
    /// chipButtonsList.
    /// </summary>
    public void darkChip(int index)
    {
        BGTools.FindChild((GameObject)chipButtonsList[index], "Button").GetComponent<GameChipButton>().showColor(false);
    }
	
	/// <summary>
    /// 屏蔽下注
	/// </summary>
	public void disableBet(){
        
        // Must run before anything clears the totals, because it records the current stake from
        // myAreaTotalCoins for the next round's replay.
        betPrevAnalyse();
        
		currentSelectIndex=-1;
        
        // The labels only exist after initChipsLabel has added all four pairs.
        if (totalChipsLabelsArray.Count > 2)
        {
            for (int i = 0; i < 4; i++)
            {
                // The labels are rewritten from the real_ totals, so amounts that were shown but
                // never confirmed by the server disappear. iPhone uses the short formatLongNumber
                // form with 6; other devices use formatAddDou.
                if (Base.IOS_IPHONE)
                {
                    ((GameObject)totalChipsLabelsArray[i]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(real_areaTotalCoins[i].ToString(), 6);
                    ((GameObject)myChipsLabelsArray[i]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(real_myAreaTotalCoins[i].ToString(), 6);
                }
                else
                {
                    ((GameObject)totalChipsLabelsArray[i]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(real_areaTotalCoins[i].ToString());
                    ((GameObject)myChipsLabelsArray[i]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(real_myAreaTotalCoins[i].ToString());
                }


            }
        }
		// Disables every button and hides every highlight.
		disableChipButtons(true);
	}

	/// <summary>
	/// 区域点击事件
	/// </summary>
	/// <param name="areaID">Area ID.</param>
	public void tableAreaClicked(int areaID){
        // Guards run in this order: no chip selected, betting clock not running, and a player at
        // pos 0 (the banker), who may not bet; the last two show a message.
        if(currentSelectIndex == -1)
        {
            return;
        }
		if(!GameClock.isCountingDown){
            GameMessageBoxBuilder.show(panel,LangPack.getLang("noTimeBet",string.Empty));
            return;
        }
		// Looks up the local player in playerTable by UserData.username, so that player must
		// already be present.
		if(((Player)GamePlayerData.GetInstance().playerTable[UserData.username]).pos==0){
            GameMessageBoxBuilder.show(panel,LangPack.getLang("bankerCantBet",string.Empty));
            return;
		}
		// Spawned far away at (1200, 1000, 200); only z is then reset to -5, and GameChipIcon.Bet
		// is given the chip button's position and the area.
		GameObject tempSmallChip=GameObject.Instantiate(chipIconPrefab,
			                                    new Vector3(1200,1000,200),
			                                    Quaternion.identity) as GameObject;
        tempSmallChip.GetComponent<UISprite>().depth = GameChipManager.count;
		tempSmallChip.transform.parent=panel.transform;
        if(Base.IOS_IPAD)
    	{
			tempSmallChip.transform.localScale=new Vector3(19,18,1);
        }
        else if (Base.IOS_IPHONE)
        {
			tempSmallChip.transform.localScale = new Vector3(29, 29, 1);
        }
        
		tempSmallChip.transform.localPosition=new Vector3(tempSmallChip.transform.localPosition.x,tempSmallChip.transform.localPosition.y,-5);
        tempSmallChip.GetComponent<GameChipIcon>().fromSeatIndex = -1;
        // fromSeatIndex -1 marks the icon as this player's chip rather than one coming from a
        // seat.
        tempSmallChip.GetComponent<GameChipIcon>().Bet(currentSelectIndex, areaID, ((GameObject)chipButtonsList[currentSelectIndex]).transform.localPosition);
        // The server receives coinsIndexList[currentSelectIndex], its own code for the
        // denomination, while the local totals use the button index.
        socketHandler.sendBet(RoomData.currentChannelInfo.coinsIndexList[currentSelectIndex],areaID);//发送下注消息
        ((ArrayList)chipsIconList[areaID - 1]).Add(tempSmallChip);
        // Only the shown totals change here; the real_ totals change when checkSelfCoin gets
        // result 0. For example, a 100 chip on area 2 adds 100 to areaTotalCoins[1],
        // myAreaTotalCoins[1] and slot 4 of both lists.
        areaTotalCoins[areaID - 1] += RoomData.currentChannelInfo.coinsList[currentSelectIndex];
		myAreaTotalCoins[areaID-1]+=RoomData.currentChannelInfo.coinsList[currentSelectIndex];
		areaTotalCoins[4]+=RoomData.currentChannelInfo.coinsList[currentSelectIndex];
		myAreaTotalCoins[4]+=RoomData.currentChannelInfo.coinsList[currentSelectIndex];
        if (Base.IOS_IPHONE)
        {
            ((GameObject)totalChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(areaTotalCoins[areaID - 1].ToString(), 6);
            ((GameObject)myChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(myAreaTotalCoins[areaID - 1].ToString(), 6);
        }
        else
        {
            ((GameObject)totalChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(areaTotalCoins[areaID - 1].ToString());
            ((GameObject)myChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(myAreaTotalCoins[areaID - 1].ToString());
        }
		selfBetCoinsList.Add(tempSmallChip);
		// Re-checks the limits after every stake, so a denomination that no longer fits is greyed
		// out at once.
		checkCoinButton();
	}








    /// <summary>
    /// Places a chip as this player's bet without checking the clock, without sending anything to
    /// the server and without adding to selfBetCoinsList. It raises the shown totals and the real_
    /// totals together.
    /// </summary>
    public void selfLastBet(int areaID, int coinIndex)
    {
        if (((Player)GamePlayerData.GetInstance().playerTable[UserData.username]).pos == 0)
        {
            GameMessageBoxBuilder.show(panel, LangPack.getLang("bankerCantBet", string.Empty));
            return;
        }
        // Same spawn, scale and animation setup as tableAreaClicked; coinIndex must be a valid
        // button index.
        GameObject tempSmallChip = (GameObject)GameObject.Instantiate(chipIconPrefab,
                                            new Vector3(1200, 1000, 200),
                                            Quaternion.identity);
        tempSmallChip.GetComponent<UISprite>().depth = GameChipManager.count;
        tempSmallChip.transform.parent = panel.transform;
        if (Base.IOS_IPAD)
        {
            tempSmallChip.transform.localScale = new Vector3(19, 18, 1);
        }
        else if (Base.IOS_IPHONE)
        {
            tempSmallChip.transform.localScale = new Vector3(29, 29, 1);
        }
        tempSmallChip.transform.localPosition = new Vector3(tempSmallChip.transform.localPosition.x, tempSmallChip.transform.localPosition.y, -5);
        tempSmallChip.GetComponent<GameChipIcon>().fromSeatIndex = -1;
        tempSmallChip.GetComponent<GameChipIcon>().Bet(coinIndex, areaID, ((GameObject)chipButtonsList[coinIndex]).transform.localPosition);
        ((ArrayList)chipsIconList[areaID - 1]).Add(tempSmallChip);
        areaTotalCoins[areaID - 1] += RoomData.currentChannelInfo.coinsList[coinIndex];
        myAreaTotalCoins[areaID - 1] += RoomData.currentChannelInfo.coinsList[coinIndex];
        areaTotalCoins[4] += RoomData.currentChannelInfo.coinsList[coinIndex];
        myAreaTotalCoins[4] += RoomData.currentChannelInfo.coinsList[coinIndex];
        // The real_ totals are raised right away because no server confirmation follows for these
        // chips.
        real_areaTotalCoins[areaID - 1] += RoomData.currentChannelInfo.coinsList[coinIndex];
        real_myAreaTotalCoins[areaID - 1] += RoomData.currentChannelInfo.coinsList[coinIndex];
        real_areaTotalCoins[4] += RoomData.currentChannelInfo.coinsList[coinIndex];
        real_myAreaTotalCoins[4] += RoomData.currentChannelInfo.coinsList[coinIndex];
        if (Base.IOS_IPHONE)
        {
            ((GameObject)totalChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(areaTotalCoins[areaID - 1].ToString(), 6);
            ((GameObject)myChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(myAreaTotalCoins[areaID - 1].ToString(), 6);
        }
        else
        {
            ((GameObject)totalChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(areaTotalCoins[areaID - 1].ToString());
            ((GameObject)myChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(myAreaTotalCoins[areaID - 1].ToString());
        }
        checkCoinButton();
    }

    /// <summary>
    /// 检查自己的筹码
    /// </summary>
    /// <param name="result"></param>
    /// <param name="coinIndex">筹码的Button Index</param>
    /// <param name="area"></param>
    public void checkSelfCoin(int result, int coinIndex, int area)
    {
        // Result 0 confirms the bet: its value is added to the real_ totals. It is read from
        // RoomData.coinsList, so coinIndex indexes that list.
        if (result == 0)
        {
            real_areaTotalCoins[area - 1] += RoomData.coinsList[coinIndex];
            real_myAreaTotalCoins[area - 1] += RoomData.coinsList[coinIndex];
            real_areaTotalCoins[4] += RoomData.coinsList[coinIndex];
            real_myAreaTotalCoins[4] += RoomData.coinsList[coinIndex];

        }
        else
        {

            // Codes 1, 2, 4 and 5 only show their message and return without changing any totals.
            if (result == 1)
            {
            
                GameMessageBoxBuilder.show(panel, LangPack.getLang("betCoinResult1", string.Empty));
                return;
            }
            else if (result == 2)
            {
                GameMessageBoxBuilder.show(panel, LangPack.getLang("betCoinResult2", string.Empty));
                return;
            }
            else if (result == 4)
            {
                GameMessageBoxBuilder.show(panel, LangPack.getLang("betCoinResult4", string.Empty));
                return;
            }
            else if (result == 5)
            {
                GameMessageBoxBuilder.show(panel, LangPack.getLang("betCoinResult5", string.Empty));
                return;
            }
            // Any other nonzero code takes the stake back out of the shown totals and refreshes
            // that area's labels. The chip icon itself stays in chipsIconList.
            areaTotalCoins[area - 1] -= RoomData.coinsList[coinIndex];
            myAreaTotalCoins[area - 1] -= RoomData.coinsList[coinIndex];
            areaTotalCoins[4] -= RoomData.coinsList[coinIndex];
            myAreaTotalCoins[4] -= RoomData.coinsList[coinIndex];

            if (Base.IOS_IPHONE)
            {
                ((GameObject)totalChipsLabelsArray[area - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(areaTotalCoins[area - 1].ToString(), 6);
                ((GameObject)myChipsLabelsArray[area - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(myAreaTotalCoins[area - 1].ToString(), 6);
            }
            else
            {
                ((GameObject)totalChipsLabelsArray[area - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(areaTotalCoins[area - 1].ToString());
                ((GameObject)myChipsLabelsArray[area - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(myAreaTotalCoins[area - 1].ToString());
            }

        }
    
    }

    /// <summary>
    /// 收到下注消息的处理
    /// </summary>
    /// <param name="seatIndex">下注玩家的座位位置</param>
    /// <param name="betChipIndex">筹码的Button Index</param>
	/// <param name="areaID">下注区域</param>
	public void anotherBet(int seatIndex,int betChipIndex,int areaID,bool isLastBet= false){
		// Draws a bet made by another player at seatIndex. It raises only the table totals (shown
		// and real_), never this player's own totals, and then refreshes both labels of the area.
		GameObject tempSmallChip=GameObject.Instantiate(chipIconPrefab,
			                                    new Vector3(1200,1000,200),
			                                    Quaternion.identity) as GameObject;
        tempSmallChip.GetComponent<UISprite>().depth = GameChipManager.count;
		tempSmallChip.transform.parent=panel.transform;
		tempSmallChip.transform.localPosition=new Vector3(tempSmallChip.transform.localPosition.x,tempSmallChip.transform.localPosition.y,-5);
        if (Base.IOS_IPAD)
        {
			tempSmallChip.transform.localScale=new Vector3(19,18,1);
        }
        else if (Base.IOS_IPHONE)
        {
			tempSmallChip.transform.localScale=new Vector3(29,29,1);
        }
		// With isLastBet, betChipIndex is a button index, used directly for the icon and for
		// currentChannelInfo.coinsList.
		if(isLastBet){
		    tempSmallChip.GetComponent<GameChipIcon>().Bet(betChipIndex,areaID,seatIndex);
			areaTotalCoins[areaID-1]+=RoomData.currentChannelInfo.coinsList[betChipIndex];
			areaTotalCoins[4]+=RoomData.currentChannelInfo.coinsList[betChipIndex];
            real_areaTotalCoins[areaID - 1] += RoomData.currentChannelInfo.coinsList[betChipIndex];
            real_areaTotalCoins[4] += RoomData.currentChannelInfo.coinsList[betChipIndex];
		}else{
			tempSmallChip.GetComponent<GameChipIcon>().Bet(getCoinColorIndex(betChipIndex),areaID,seatIndex);
			//数组里对应值加上相应筹码数额
			areaTotalCoins[areaID-1]+=RoomData.coinsList[betChipIndex];
			areaTotalCoins[4]+=RoomData.coinsList[betChipIndex];
            real_areaTotalCoins[areaID - 1] += RoomData.coinsList[betChipIndex];
            real_areaTotalCoins[4] += RoomData.coinsList[betChipIndex];
		}
		((ArrayList)chipsIconList[areaID-1]).Add(tempSmallChip);
		if (Base.IOS_IPHONE)
		{
			((GameObject)totalChipsLabelsArray[areaID-1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(areaTotalCoins[areaID-1].ToString(), 6);
			((GameObject)myChipsLabelsArray[areaID-1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(myAreaTotalCoins[areaID-1].ToString(), 6);
		}
		else
		{
			((GameObject)totalChipsLabelsArray[areaID-1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(areaTotalCoins[areaID-1].ToString());
			((GameObject)myChipsLabelsArray[areaID-1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(myAreaTotalCoins[areaID-1].ToString());
		}
		// Another player's stake also uses up the table limit, so the buttons are checked again.
		checkCoinButton();
	}
	
	/// <summary>
	/// Zeroes all five slots of both total sets and blanks the four label pairs.
	/// </summary>
	public void clearTotalLabels(){
        for (int i = 0; i < 4; i++)
        {
            myAreaTotalCoins[i] = areaTotalCoins[i] = 0;
            real_myAreaTotalCoins[i] = real_areaTotalCoins[i] = 0;
            ((GameObject)totalChipsLabelsArray[i]).GetComponent<UILabel>().text = string.Empty;
            ((GameObject)myChipsLabelsArray[i]).GetComponent<UILabel>().text = string.Empty;
        }

        myAreaTotalCoins[4] = areaTotalCoins[4] = 0;
        real_myAreaTotalCoins[4] = real_areaTotalCoins[4] = 0;
	}
	/// <summary>
	/// Creates one total-amount label and one own-amount label per area. Both are at depth 9999 so
	/// they draw above the chips, whose depth is count.
	/// </summary>
	public void initChipsLabel(){
		
		//实例化合计筹码个数Label和自己筹码个数Label
        for (int i = 0; i < 4; i++)
        {
			GameObject tempTotalChipsLabel = (GameObject)GameObject.Instantiate(totalChipsLabelPrefab,
                                                new Vector3(0, 0, 0),
                                                Quaternion.identity
                                                );
			tempTotalChipsLabel.transform.parent = panel.transform;
			if (Base.IOS_IPAD)
            {
                tempTotalChipsLabel.transform.localScale = new Vector3(19, 18, 1);
			}
			else if (Base.IOS_IPHONE)
            {

                tempTotalChipsLabel.transform.localScale = new Vector3(30, 30, 1);
			}
            // The depth is set on the UILabel component, not on the transform.
            tempTotalChipsLabel.GetComponent<UILabel>().depth = 9999;
			totalChipsLabelsArray.Add(tempTotalChipsLabel);

			GameObject tempMyChipsLabel = (GameObject)GameObject.Instantiate(myChipsLabelPrefab,
                                                new Vector3(0, 0, 0),
                                                Quaternion.identity
                                                );
			tempMyChipsLabel.transform.parent = panel.transform;
			if(Base.IOS_IPAD)
			{
                tempMyChipsLabel.transform.localScale = new Vector3(19, 18, 1);
			}
            else if (Base.IOS_IPHONE)
            {
                tempMyChipsLabel.transform.localScale = new Vector3(28, 28, 1);
			}
            tempMyChipsLabel.GetComponent<UILabel>().depth = 9999;
			myChipsLabelsArray.Add(tempMyChipsLabel);
		}

        ((GameObject)totalChipsLabelsArray[0]).transform.localPosition = GameConfigs.eastAreaTotalChipsLabelPos;
        ((GameObject)totalChipsLabelsArray[1]).transform.localPosition = GameConfigs.sorthAreaTotalChipsLabelPos;
        ((GameObject)totalChipsLabelsArray[2]).transform.localPosition = GameConfigs.westAreaTotalChipsLabelPos;
        ((GameObject)totalChipsLabelsArray[3]).transform.localPosition = GameConfigs.northAreaTotalChipsLabelPos;

        ((GameObject)myChipsLabelsArray[0]).transform.localPosition = GameConfigs.eastAreaMyChipsLabelPos;
        ((GameObject)myChipsLabelsArray[1]).transform.localPosition = GameConfigs.sorthAreaMyChipsLabelPos;
        ((GameObject)myChipsLabelsArray[2]).transform.localPosition = GameConfigs.westAreaMyChipsLabelPos;
        ((GameObject)myChipsLabelsArray[3]).transform.localPosition = GameConfigs.northAreaMyChipsLabelPos;
		
		//AreaTotalCoins的最后一位数组对应的是盘子所有的筹码
        for (int i = 0; i < 5; i++)
        {
			myAreaTotalCoins.Add(0);
			areaTotalCoins.Add(0);
            real_myAreaTotalCoins.Add(0);
            real_areaTotalCoins.Add(0);
        }
        
    }
    /// <summary>
    /// Calls getBack on every chip icon in all four areas.
    /// </summary>
    public void allCoinToSeat()
    {
        foreach (ArrayList arrayList in chipsIconList)
        {
            foreach (GameObject obj in arrayList)
            {
                obj.GetComponent<GameChipIcon>().getBack();
            }
        }
    }
	/// <summary>
	/// Destroys every chip icon right away and empties the area lists. Entries already destroyed
	/// test equal to null in Unity and are skipped. The buttons and labels are kept.
	/// </summary>
	public void cleanData(){
		
        foreach (ArrayList arrayList in chipsIconList)
        {
            foreach (GameObject obj in arrayList)
            {
                if (obj != null)
                {
                    GameObject.DestroyImmediate(obj);
                }
            }
            arrayList.Clear();
		}

        selfBetCoinsList.Clear();
        // Reset here together with the lists.
        selfBetCoinListIndex = 0;
		clearTotalLabels();
	}
    /// <summary>
    /// 使可用筹码Button可以点击。
    /// </summary>
    public void enabledAvailableChipButtons(bool isGaming=false){
        // The bet-again button is always switched on here; the double version only on iPad.
        betAgainButton.GetComponent<GameBetAgainButton>().enablePress = true;
        if(Base.IOS_IPAD)
        {
            betAgainDoubleButton.GetComponent<GameBetAgainDoubleButton>().enablePress = true;
        }
        // Integer division: 10,000 golds gives a limit of 2,000.
        selfMaxBet = GamePlayerData.GetInstance().selfPlayer.golds / 5;
		if(GamePlayerData.GetInstance().bankerPlayer!=null){
			maxBet=GamePlayerData.GetInstance().bankerPlayer.golds/5;
		}else{
            // Without a banker player, the limit comes from the room's minbosscoin times the
            // systemBankerChipDouble config, divided by 5. For example, 1,000,000 × 3 / 5 =
            // 600,000. The config entry must be a numeric string, or long.Parse throws.
            maxBet = RoomData.currentChannelInfo.minbosscoin * long.Parse(UserData.configs["systemBankerChipDouble"] as string) / 5;
            print( "%%%%%%" + maxBet);
		}
		
		
		// Every button is enabled first; checkCoinButton then greys out the ones that are too
		// large, so this order must be kept.
		foreach(GameObject chipButton in chipButtonsList){
			GameObject chipButtonIcon=BGTools.FindChild(chipButton,"Button");
			chipButtonIcon.GetComponent<GameChipButton>().setEnableClick(true,isGaming);
		}
		// Restores the last valid selection, which disableBet had cleared.
		chipButtonClicked(currentSelectChip);
		checkCoinButton();
		
	}
	 /// <summary>
	/// 使所有筹码Button阻断点击。
	/// </summary>
	public void disableChipButtons(bool isGaming=false){
        betAgainButton.GetComponent<GameBetAgainButton>().enablePress = false;
        if (Base.IOS_IPAD)
        {
            betAgainDoubleButton.GetComponent<GameBetAgainDoubleButton>().enablePress = false;
        }
        // Does not touch currentSelectIndex; disableBet clears that separately.
        foreach (GameObject chipButton in chipButtonsList){
			GameObject chipButtonIcon=BGTools.FindChild(chipButton,"Button");
			chipButtonIcon.GetComponent<GameChipButton>().setEnableClick(false,isGaming);
			BGTools.FindChild(chipButton, "SelectStatu\u001Cs").GetComponent<GameChipSelectStatus>().setShow(false);
		}
	}

	 /// <summary>
    ///结算阶段各阀值金币归庄家
	 /// </summary>
	/// <param name="areaID">阀值ID</param>
    public void coinsToBanker(int areaID)
    {

        // The counter goes up only for live chips, so the n-th chip gets a delay of n and the
        // chips fly to the banker one after another.
        int i = 0;
        foreach (GameObject obj in ((ArrayList)chipsIconList[areaID - 1]))
        {
            if (obj != null)
            {
                i++;
                FrameDelayCall.Add(obj.GetComponent<GameChipIcon>().getBackBoss, 1 * i, obj.GetComponent<GameChipIcon>());
            }
        }
    }
    
	 /// <summary>
    ///结算阶段自己的金币返还
	 /// </summary>
	/// <param name="areaID">阀值ID</param>
    public void coinsToSelf(int areaID)
    {

        // Same staggered timing as coinsToBanker, but each chip calls getBack.
        int i = 0;
        foreach (GameObject obj in ((ArrayList)chipsIconList[areaID - 1]))
        {
            if (obj != null)
            {
                i++;
                FrameDelayCall.Add(obj.GetComponent<GameChipIcon>().getBack, 1 * i, obj.GetComponent<GameChipIcon>());
            }
            
        }
    }
    

	/// <summary>
	/// 接收到进入房间玩家数据处理
	/// </summary>
	public void handleBottomPour(ArrayList bottomPourArrayList)
    {
        //bottomPourArrayList index0 是几区 index1是几个筹码   BottmPourList  //-（N）筹码索引0~11   第一维的索引是区域
        for (int i = 0; i < bottomPourArrayList.Count; i++)
        {
            


            // The outer index is the area (0 to 3); each inner entry j holds how many chips of
            // denomination slot j are on that area.
            ArrayList arrayList = (ArrayList)bottomPourArrayList[i];
            for (int j = 0; j < arrayList.Count; j++)
            {
                long number = Convert.ToInt64(arrayList[j]);
                // For example, an entry of 3 at slot 1 for area 2 spawns three icons and adds 3 ×
                // that denomination to areaTotalCoins[1].
                if (number != 0)
                {
                    //索引是 0~11  少对与1~12下注展示
                    int index = getCoinColorIndex(j);
                    //可以确认 区块i 的类型 j 筹码
                    for (int n = 0; n < number; n++)
                    {
                        // Icons are placed directly with atArea and no fly-in. Only
                        // areaTotalCoins[i] changes, not slot 4, the own totals or the real_
                        // totals.
                        GameObject tempSmallChip = (GameObject)(GameObject.Instantiate(chipIconPrefab,
                                                            new Vector3(1200, 1000, 200),
                                                            Quaternion.identity
                                                            ));
                        tempSmallChip.GetComponent<UISprite>().depth = GameChipManager.count;
                        tempSmallChip.transform.parent = panel.transform;
                        if (Base.IOS_IPAD)
                        {
                            tempSmallChip.transform.localScale = new Vector3(19, 18, 1);
                        }
                        else if (Base.IOS_IPHONE)
                        {
                            tempSmallChip.transform.localScale = new Vector3(29, 29, 1);
                        }
                        tempSmallChip.GetComponent<GameChipIcon>().atArea(i + 1, index);
                        areaTotalCoins[i] += RoomData.currentChannelInfo.coinsList[index];
                        ((ArrayList)chipsIconList[i]).Add(tempSmallChip);

                    }



                }
            }

            // Only areas that ended up with chips get a label, so empty areas stay blank.
            if (areaTotalCoins[i] != 0)
            {
                if (Base.IOS_IPHONE)
                {
                    ((GameObject)totalChipsLabelsArray[i]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(areaTotalCoins[i].ToString(), 6);
                }
                else
                {
                    ((GameObject)totalChipsLabelsArray[i]).GetComponent<UILabel>().text = "$" + NumberUtil.formatAddDou(areaTotalCoins[i].ToString());
                }
            }
            


        }
        
    }

    /// <summary>
    /// 获得筹码颜色值 对应chips
    /// </summary>
    /// <param name="coinIndex"></param>
    /// <returns></returns>
    private int getCoinColorIndex(int coinIndex)
    {
        // Maps a coin index to its position in coinsList through coinsIndexListSort; returns -1
        // when the key is absent.
        if (RoomData.currentChannelInfo.coinsIndexListSort.ContainsKey(coinIndex))
        {
            return RoomData.currentChannelInfo.coinsIndexListSort[coinIndex];
        }
        return -1;
    }
    private string changeCoinNumerToKWM(long coin)
    {
        // Values from 1,000 to 999,999 become thousands using float division, for example 2500 →
        // "2.5K".
        if (coin >= 1000 && coin < 10000)
        {
            return string.Empty + coin/1000.0f + "K";
        }
        else if (coin >= 10000 && coin < 1000000)
        {
            return string.Empty + coin/1000.0f + "K";
        }
        else if (coin >= 1000000)
        {
            // For example, 2,000,000 → "2M". Values under 1,000 are returned as plain digits.
            return string.Empty + coin/1000.0f/1000.0f + "M";
        }
        return string.Empty + coin;
    }

    private void checkCoinButton()
    {
        // Re-queues itself until channel info exists and the buttons are built.
        if (RoomData.currentChannelInfo == null || chipButtonsList.Count == 0)
        {
            FrameDelayCall.Add(checkCoinButton, 10, this);
            return;
        }
        //我的下注摞的筹码数 + 下记筹码是否大于庄家赔付 大于置灰
        long diffCoins = maxBet - areaTotalCoins[4];
        // Table room is maxBet minus the table total. For example, 600,000 − 550,000 = 50,000, so
        // every denomination of 50,000 or more gets disabled. A negative room disables every
        // button.
        if (diffCoins < 0)
        {
            disableChipButtons();
            return;
        }
        checkCanBetButton(diffCoins);
        // The player's own room goes through the same check. Buttons disabled by the table pass
        // stay disabled, so the stricter of the two limits wins.
        long selfDiffCoins = selfMaxBet - myAreaTotalCoins[4];
        if (selfDiffCoins < 0)
        {
            disableChipButtons();
            return;
        }
        checkCanBetButton(selfDiffCoins);
    }

    /// <summary>
    /// check筹码的有效性 
    /// </summary>
    /// <param name="diffCoins"></param>
    public void checkCanBetButton(long diffCoins)
    {
        // Walks from the largest denomination down. A denomination is disabled when it is equal to
        // or larger than the room.
        for (int i = chipButtonsList.Count - 1; i >= 0; i--)
        {
            // Buttons beyond the channel's coin list are always disabled and unhighlighted.
            if (i >= RoomData.currentChannelInfo.coinsList.Count)
            {
                GameObject objBtn = BGTools.FindChild((GameObject)chipButtonsList[i], "Button");
                objBtn.GetComponent<GameChipButton>().setEnableClick(false, false);
                BGTools.FindChild((GameObject)chipButtonsList[i], "SelectStatu\u001Cs").GetComponent<GameChipSelectStatus>().setShow(false);
                continue;
            }
            if(Base.IOS_IPAD)
            {

            }
            else if (Base.IOS_IPHONE)
            {
                // On iPhone, indices 5 and up have no button, so they are skipped.
                if (i >= 5)
                {
                    continue;
                }
            }
            if (diffCoins <= RoomData.currentChannelInfo.coinsList[i])
            {
                // If the selection sits at or above a disabled denomination, it moves to i - 1.
                // Repeated on the way down, this leaves the largest allowed chip selected; if
                // index 0 is disabled too, chipButtonClicked(-1) leaves none.
                if (currentSelectIndex > i - 1)
                {
                    chipButtonClicked(i - 1);
                }

                GameObject obj = BGTools.FindChild((GameObject)chipButtonsList[i], "Button");
                obj.GetComponent<GameChipButton>().setEnableClick(false, false);
                BGTools.FindChild((GameObject)chipButtonsList[i], "SelectStatu\u001Cs").GetComponent<GameChipSelectStatus>().setShow(false);
            }
        }
    }


    public void betAuto(int areaID,int coinIndex)
    {


            // Places a chip without the clock check and sends it to the server. It raises only the
            // shown totals, adds the icon to selfBetCoinsList and does not call checkCoinButton.
            if (((Player)GamePlayerData.GetInstance().playerTable[UserData.username]).pos == 0)
            {
                GameMessageBoxBuilder.show(panel, LangPack.getLang("bankerCantBet", string.Empty));
                return;
            }
            GameObject tempSmallChip = (GameObject)GameObject.Instantiate(chipIconPrefab,
                                                new Vector3(1200, 1000, 200),
                                                Quaternion.identity) as GameObject;
        tempSmallChip.GetComponent<UISprite>().depth = GameChipManager.count;
            tempSmallChip.transform.parent = panel.transform;
            // Always uses the iPad scale, and the labels below always use the short
            // formatLongNumber form, whatever the device.
            tempSmallChip.transform.localScale = new Vector3(19, 18, 1);
            tempSmallChip.transform.localPosition = new Vector3(tempSmallChip.transform.localPosition.x, tempSmallChip.transform.localPosition.y, -5);
            tempSmallChip.GetComponent<GameChipIcon>().fromSeatIndex = -1;
            tempSmallChip.GetComponent<GameChipIcon>().Bet(coinIndex, areaID, ((GameObject)chipButtonsList[coinIndex]).transform.localPosition);
            // Sends the server's code for this denomination, the same as tableAreaClicked does.
            socketHandler.sendBet(RoomData.currentChannelInfo.coinsIndexList[coinIndex], areaID);//发送下注消息
            ((ArrayList)chipsIconList[areaID - 1]).Add(tempSmallChip);
            areaTotalCoins[areaID - 1] += RoomData.currentChannelInfo.coinsList[coinIndex];
            myAreaTotalCoins[areaID - 1] += RoomData.currentChannelInfo.coinsList[coinIndex];
            areaTotalCoins[4] += RoomData.currentChannelInfo.coinsList[coinIndex];
            myAreaTotalCoins[4] += RoomData.currentChannelInfo.coinsList[coinIndex];
            ((GameObject)totalChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(areaTotalCoins[areaID - 1].ToString(), 6);
            ((GameObject)myChipsLabelsArray[areaID - 1]).GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(myAreaTotalCoins[areaID - 1].ToString(), 6);
            selfBetCoinsList.Add(tempSmallChip);
        

    }
    public void betPrev()
    {
        // Nothing is replayed until checkRoomList has allocated the table.
        if (prevBetInfo == null)
        {
            return;
        }
        for (int i = 0; i < 4;i++ )
        {
            // Goes through each area from the largest denomination down; j - 1 is the coin index.
            for (int j = RoomData.currentChannelInfo.coinsList.Count; j > 0; j--)
            {
                if(Base.IOS_IPAD)
                {

                }
                else if (Base.IOS_IPHONE)
                {
                    if (i > 4)
                    {
                        continue;
                    }
                }
                // Each recorded chip becomes its own betAuto call, and so its own sendBet.
                for (int k = 0; k < prevBetInfo[i, j - 1]; k++)
                {
                    betAuto(i + 1, j - 1);
                }
            }
        }
    }
    public void betDoublePrev()
    {
        // Same replay as betPrev, but uses the doubled counts.
        if (prevBetInfo == null || prevBetDoubleInfo == null)
        {
            return;
        }

        // Re-queues itself with a delay of 2 until channel info and the coin list exist.
        if (RoomData.currentChannelInfo == null || RoomData.currentChannelInfo.coinsList == null)
        {
            FrameDelayCall.Add(betDoublePrev,2, this);
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            for (int j = RoomData.currentChannelInfo.coinsList.Count; j > 0; j--)
            {
                if (Base.IOS_IPHONE)
                {
                    if (i > 4)
                    {
                        continue;
                    }
                }
                for (int k = 0; k < prevBetDoubleInfo[i, j - 1]; k++)
                {
                   
                    betAuto(i + 1, j - 1);
                }

            }
        }
    }
    public void betPrevAnalyse()
    {
        // Breaks each area's stake down greedily from the largest denomination. With denominations
        // [100, 1000, 5000], a stake of 7,300 gives 1 × 5000, 2 × 1000 and 3 × 100. Any remainder
        // smaller than the smallest chip is dropped. Every denomination must be nonzero, since it
        // is used as a divisor.
        if (prevBetInfo == null)
        {
            return;
        }
        //把数据分解成可以传入的数据
        if (RoomData.currentChannelInfo == null)
        {
            FrameDelayCall.Add(betDoublePrev, 11, this);
            return;
        }
        // On iPhone, this pass skips j above 4, so the counts at coin index 4 and up keep their
        // earlier values.
        for (int i = 0; i < 4; i++)
        {
           
            long value = myAreaTotalCoins[i];
            for (int j = RoomData.currentChannelInfo.coinsList.Count; j > 0; j--)
            {
                if (Base.IOS_IPHONE)
                {
                    if (j > 4)
                    {
                        continue;
                    }
                }
                long num = value / RoomData.currentChannelInfo.coinsList[j - 1];
                value = value % RoomData.currentChannelInfo.coinsList[j - 1];
                prevBetInfo[i, j - 1] = num;
        
            }
           
        }
        // The doubled stake goes through the same breakdown. For example, 14,600 gives 2 × 5000, 4
        // × 1000 and 6 × 100.
        for (int i = 0; i < 4; i++)
        {
           
            long value = myAreaTotalCoins[i] * 2;
            for (int j = RoomData.currentChannelInfo.coinsList.Count; j > 0; j--)
            {
                if (Base.IOS_IPHONE)
                {
                    if (i > 4)
                    {
                        continue;
                    }
                }
                long num = value / RoomData.currentChannelInfo.coinsList[j - 1];
                value = value % RoomData.currentChannelInfo.coinsList[j - 1];
                prevBetDoubleInfo[i, j - 1] = num;

            }

        }
    }
}
