/*
 * Receives table messages for the card game as JSON strings, decodes them with MiniJSON and
 * forwards the work to the chip, poker, seat, banker, round-recorder and account-cover components
 * that init fetches from this same GameObject. The roomState field of a status message picks one
 * phase handler. The result, lottery, chest and new-player messages are only stored in fields when
 * they arrive; showGameResult and ClearingWin apply them later, when a player list comes in after
 * the players are set up. Room entry and room info fill the static fast_* fields, which
 * checkRoomInfo needs before it can select the room and fill its labels. isFirstMessage marks the
 * first non-shuffle status, so a client that joins mid-round is handled as a catch-up.
 */
using System;
using System.Collections;

using UnityEngine;

using obtarix.framework.data.binding;

using GardeVio.PelteNo;

using LitJson;
/**
 * 
 * 牌九游戏管理器
 * 
 * */
public class GameSceneManager : MonoBehaviour
{
		/**
		 * 当前游戏状态 
		 * 
		 * BETTING-下注阶段,等待玩家下注
		 * */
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
		/// Set to true by ClearingWin when the settled round's total for this player is negative;
		/// it is static, so other scenes can read it after this object is gone.
		/// </summary>
		public static bool isShowDiscount = false;
	
		public GameObject msgbox;

        /// <summary>
        /// Phase marker starting at NONE; the handlers in this class decide each phase from the
        /// incoming roomState, not from this field.
        /// </summary>
        private Status status = Status.NONE;
		private DateTime connectedTime;
		private int connectedServerTime;
		private GameChipManager gameChipManager;
		private GameAccountCoverManager gameAccountCoverManager;
		private GamePlayerSeatManager gamePlayerSeatManager;
		private GamePokersManager gamePokersManager;
		private GameRoundRecorder gameRoundRecorder;
		private SocketHandler socketHandler;
		private GameBankerManager gameBankerManager;
    	/// <summary>
		/// 游戏表情管理
		/// </summary>
		public GameObject gameEmoManager;
		public GameObject changeNum;
		public GameObject roomBaseLabel;
		public GameObject roomNameLabel;
        public GameObject shuffleSprite;
        /// <summary>
        /// Last gold value shown on the iPhone label; 0 means no value has been seen yet, so the
        /// first assignment only records the value and shows no change.
        /// </summary>
        private long nowGold = 0;
        /// <summary>
        /// Latest game-result JSON, kept until showGameResult applies it once and sets it back to
        /// null.
        /// </summary>
        private string gameResultStr;
		/// <summary>
		/// Lottery JSON saved by HandleLOTTERYStr, shown by showGameResult after the result and
		/// then cleared.
		/// </summary>
		private string lotteryStr;
        public static GameObject discountPanel;
		/// <summary>
		/// Stored type 7 game message; showGameResult turns it into the new-player bonus dialog and
		/// then clears it.
		/// </summary>
		private string newPlayerFinishStr;
		public GameObject clock;
		public GameObject cancelBanker;
		public GameObject betAgainButton;
		public GameObject betDoubleAgainButton;
		public GameObject coverObj;
		/// <summary>
		/// Raw stand-up message with nState 1, saved by handlePlayerStandUp and used later by
		/// handleSomeOneStandUpBanker.
		/// </summary>
		public string changeBankerStr;

		/// <summary>
		/// Target of the low-gold alert's button (sent by name as "GoToShop"), which opens
		/// recharge.
		/// </summary>
		void GoToShop()
		{
			HallsRechargeDr.startRecharge();
		}
		/// <summary>
		/// Write-only property that the iPhone binding in handlePlayerList feeds from the player's
		/// golds; on other platforms the set does nothing. It writes the formatted number, then, if
		/// the value changed and a previous value exists, spawns a floating copy of changeNum that
		/// drifts and fades out. Example: nowGold 1000 and value 800 shows "-200"; value 1300 shows
		/// "+300", and because the value is below 500 nothing extra appears unless it drops under
		/// 500.
		/// </summary>
		public long  playerGolds {
			set {
			
				if (Base.IOS_IPHONE)
				{
					UILabel goldsLabel = GameObject.Find("selfGoldLabel").GetComponent<UILabel>();
					goldsLabel.text =NumberUtil.formatAddDou(value.ToString());
					long v = value;
					// Skipped when nowGold is still 0, so the first binding push after entering
					// does not animate the whole balance as a gain.
					if(v != nowGold &&  nowGold != 0)
					{
						if(v == 0 )
						{
							HappiStat.setPoint ("GoldsToZero");
						}
						// The low-gold alert is held back while the personal-info panel clone is
						// open.
						if(v < 500  && !GameObject.Find("FPanel-PersonInfo(Clone)") )
						{
							FPAlertDialog.show(this.gameObject,"GoToShop",FPAlertDialog.AlertStyle.Message,LangPack.getLang("nomoneyNotice",string.Empty));
						}
						// The floating label starts 20 units right of the gold label and moves a
						// further 30 right and 20 up over one second while fading.
						Vector3 goldsLabelPosition = goldsLabel.transform.localPosition;
						goldsLabelPosition.x +=20;
						GameObject flyNumObj =Instantiate(changeNum,goldsLabelPosition,Quaternion.identity) as GameObject;
						flyNumObj.transform.parent = GameObject.Find("TablePanel").transform;
						flyNumObj.transform.localScale = new Vector3(25,25,1);
						flyNumObj.transform.localPosition = goldsLabelPosition;
						goldsLabelPosition.x += 30;
						goldsLabelPosition.y += 20;
						TweenPosition.Begin(flyNumObj,1 ,goldsLabelPosition).method = UITweener.Method.EaseOut;
						TweenAlpha ta = TweenAlpha.Begin(flyNumObj,1.2f,0.3f);
						ta.method = UITweener.Method.EaseOut;
						// flyFinish destroys the floating label when the fade ends, so each change
						// leaves nothing behind.
						ta.onFinished = flyFinish;

						// Gains also call the first-login feed; losses only change the label text.
						if(v > nowGold)
						{
							flyNumObj.GetComponent<UILabel>().text = "+"+(v-nowGold);
							nowGold = v;
							GameFeedData.sendFirstLoginFeed();
						}
						else
						{
							flyNumObj.GetComponent<UILabel>().text = "-"+(nowGold-v);
						}
					}
					// Records the value even when no animation ran, so the next change is measured
					// from it.
					nowGold = v;
				}
			}
		}

		/// <summary>
		/// Fade callback: removes the floating number object the tween ran on.
		/// </summary>
		void flyFinish(UITweener tween)
		{
			Destroy (tween.gameObject);
		}
	

		/**
		 * 初始化
		 * */
		void Awake ()
		{
				// Resets the static fast_* fields because statics outlive the scene; without this,
				// values from an earlier table could pass the null/-1 checks in checkRoomInfo
				// before this room's entry and room-info messages arrive.
				LoginSceneManager.rootPanel = GameObject.Find("Panel");
                InstancesInGame.objOnlyInGame = this.gameObject;
                GamePlayerData.GetInstance().reset();
				fast_rid = -1;
				fast_tableid = -1;
				fast_roomid = null;
				
		}

    public static string jackpotId = string.Empty;
    public static int fast_rid=-1;
	public static int fast_tableid=-1;
	public static string fast_roomid=null;
	private GameObject jackpotObj;
	private GameObject taskChestObj;

	public UIScrollBar chestSlider;

	void Start ()
	{
		// The jackpot and chest prefabs must load before any HandleLOTTERY or InitShowTaskChest
		// call, because both instantiate these objects.
		jackpotObj = Resources.Load("packtot") as GameObject;
		taskChestObj = Resources.Load ("showChestInfo") as GameObject;
		init ();
		SVHUDManager.dismiss ();
		// The part-banker display stays hidden until room info or a banker message reports btype
		// 2.
		gamePlayerSeatManager.partBanker.SetActive (false);
	}

	/// <summary>
	/// Fetches the sibling managers that every message handler uses, hides the clock and shuffle
	/// animation, links the clock to this object, and blocks betting until a betting phase arrives.
	/// </summary>
	private void init ()
	{
			SoundsManager.PlayGameBg ();
			clock.SetActive (false);
			clock.GetComponent<GameClock> ().bindDelegate (this);
			shuffleSprite.SetActive (false);
			gameChipManager = this.gameObject.GetComponent<GameChipManager> ();
			gameAccountCoverManager = this.gameObject.GetComponent<GameAccountCoverManager> ();
			gamePlayerSeatManager = this.gameObject.GetComponent<GamePlayerSeatManager> ();
			gamePokersManager = this.gameObject.GetComponent<GamePokersManager> ();
			gameRoundRecorder = this.gameObject.GetComponent<GameRoundRecorder> ();
			gameBankerManager = this.gameObject.GetComponent<GameBankerManager> ();
			gameChipManager.disableBet ();
			// The repeat-bet buttons exist only on iPhone; if they are not assigned they are found
			// by name, then hidden until betting starts.
			if (Base.IOS_IPHONE) 
			{
				if (betDoubleAgainButton == null) 
				{
					betDoubleAgainButton = GameObject.Find ("betDoubleAgainButton");
				}
				if (betAgainButton == null) 
				{
					betAgainButton = GameObject.Find ("betAgainButton");
				}
				betAgainButton.SetActive (false);
				betDoubleAgainButton.SetActive (false);
			}
	}
		
		/**
		 * 根据游戏当前状态分别处理
		 * */
		public void checkCurrentStatus (string currentStatusString)
		{Debug.Log ("________牌九____"+currentStatusString);
			// roomState maps to a handler: 1 shuffle, 2 betting, 3 bets closed, 4 deal, 5 compare;
			// 6 only logs, because the result itself comes as a separate message stored by
			// handleGameResult.
			Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (currentStatusString);
				if (Convert.ToInt32 (dataHash ["roomState"]) == 1) 
				{
						print ("当前为洗牌");
						handleShuffleData (currentStatusString);
				} 
				else if (Convert.ToInt32 (dataHash ["roomState"]) == 2) 
				{
						print ("当前为下注");
						handleBettingData (currentStatusString);
				} 
				else if (Convert.ToInt32 (dataHash ["roomState"]) == 3) 
				{
						print ("当前为下注完成");
						handleBetDoneData (currentStatusString);
				}
				else if (Convert.ToInt32 (dataHash ["roomState"]) == 4) 
				{
						print ("当前为发牌");
						handleDealData (currentStatusString);
				}
				else if (Convert.ToInt32 (dataHash ["roomState"]) == 5) 
				{
						print ("当前为比较");
						handleCompareCard (currentStatusString);
				}
				else if (Convert.ToInt32 (dataHash ["roomState"]) == 6) 
				{
						print ("当前为结果");
				}
			// On the first status that is not a shuffle, the chips already on the table are
			// rebuilt from bottomPourArr. isFirstMessage is cleared only after that succeeds, so a
			// state-5 first message reaches handleCompareCard while the flag is still true and
			// uses compareFirstTime. If the rebuild throws, the flag stays true and the next
			// status tries again.
			if ((Convert.ToInt32 (dataHash ["roomState"]) != 1)&&isFirstMessage) 
			{
				try
				{
					gameChipManager.handleBottomPour((ArrayList)dataHash["bottomPourArr"]);
					isFirstMessage = false;
				}
				catch(Exception e)
				{
					print(e.ToString());
				}
			}
		}
		
		/// <summary>
		/// The table is cleared and the shuffle animation restarted only when cardnum is 52, so a
		/// shuffle status with any other card count changes nothing.
		/// </summary>
		private void handleShuffleData (string dataStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (dataStr);
				if (Convert.ToInt32 (dataHash ["cardnum"]) == 52) 
				{
						clearData (2);
						shuffleSprite.GetComponent<UISpriteAnimation>().Reset();
						shuffleSprite.SetActive (true);
				}
		}
		
		/// <summary>
		/// Starts the betting phase: clears the last round, starts the countdown and enables chips
		/// for everyone except the banker. Example: totalTime 15 and costTime 4 start the clock
		/// with 15 total and 11 remaining.
		/// </summary>
		private void handleBettingData (string dataStr)
		{
				clearData (2);
				shuffleSprite.SetActive (false);
			
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (dataStr);
				clock.SetActive (true);
				clock.GetComponent<GameClock> ().startInfo (Convert.ToInt32 (dataHash ["totalTime"]), Convert.ToInt32 (dataHash ["totalTime"]) - Convert.ToInt32 (dataHash ["costTime"]));
				// The banker cannot bet on its own table, so all chip buttons are disabled and the
				// repeat-bet buttons hidden for that player.
				if (GamePlayerData.GetInstance ().isSelfBanker ()) 
				{
						gameObject.GetComponent<GameChipManager> ().disableChipButtons (false);
						if (Base.IOS_IPHONE) 
						{
							betAgainButton.SetActive (false);
							betDoubleAgainButton.SetActive (false);
						}
				} 
				else 
				{
						gameObject.GetComponent<GameChipManager> ().enabledAvailableChipButtons (false);
						if (Base.IOS_IPHONE) 
						{
							betAgainButton.SetActive (true);
							betDoubleAgainButton.SetActive (true);
						}
				}
				coverObj.SetActive (true);
				coverObj.GetComponent<GameAccountCover> ().ShowBetPromotAni ();
		}
		
		/// <summary>
		/// Bets are closed: hides the repeat buttons, blocks betting, and clockCountDown stops and
		/// hides the clock.
		/// </summary>
		private void handleBetDoneData (string dataStr)
		{
				if (Base.IOS_IPHONE) 
				{
					betAgainButton.SetActive (false);
					betDoubleAgainButton.SetActive (false);
				}
				gameChipManager.disableBet ();
				clockCountDown ();
		}
		
		/// <summary>
		/// clockCountDown runs before dealing so no bet can be placed while the cards in cardArr
		/// are being laid out.
		/// </summary>
		private void handleDealData (string dataStr)
		{
				clockCountDown ();
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (dataStr);
				gamePokersManager.deal ((ArrayList)dataHash ["cardArr"]);
		}

		/// <summary>
		/// Only stores the lottery JSON; showGameResult shows it after the result, so the jackpot
		/// does not appear before the round is settled.
		/// </summary>
		public void HandleLOTTERYStr(string dataStr){
			lotteryStr = dataStr;
		}
		/**
		 * 彩金
		 * */
		public void HandleLOTTERY (string dataStr)
		{
			// Builds a map from username (un) to lottery value; if un repeats in the list,
			// Hashtable.Add throws and no jackpot is shown.
			Hashtable lhash = new Hashtable();
			ArrayList list = MiniJSON.jsonDecode(dataStr) as ArrayList;
			for(int i=0; i<list.Count; i++)
			{
				Hashtable playerHs = list[i] as Hashtable;
				lhash.Add(playerHs["un"].ToString(),playerHs["lottery"].ToString());
			}

			// Only players who are in the lottery map and seated (pos not -1) get a jackpot object
			// at their seat position. It is placed at z -200, scale zero, under the chip panel.
			foreach(DictionaryEntry de in GamePlayerData.GetInstance().playerTable) 
			{
				Player p=(Player)de.Value;
				if (lhash.ContainsKey(de.Key) && p.pos != -1)
				{
					Vector3 pos = GameConfigs.getSeatPos (p.pos);
					pos.z = -200;
					GameObject jackpot = Instantiate(jackpotObj, pos, Quaternion.identity) as GameObject;
					jackpot.transform.localScale = Vector3.zero;
					jackpot.transform.parent = gameChipManager.panel.transform;
					jackpot.transform.localPosition = pos;
				}
			}
		}

		/// <summary>
		/// Saves the chest message so ClearingWin shows it after the round's winnings are counted,
		/// not before.
		/// </summary>
		public void ShowTaskChestDelay(string dataStr){
			dataStrDelay = dataStr;
		}

		/// <summary>
		/// 开宝箱。
		/// </summary>
		/// <param name="dataStr">Data string.</param>
		public void ShowTaskChest (string dataStr)
		{
			Debug.Log ("________开包厢任务————————————："+dataStr);
			Hashtable playerHs = (Hashtable)MiniJSON.jsonDecode (dataStr);
			// Only messages for the local player have any effect. A positive bonus shows the
			// congratulation panel; the win counter is reset to 0 whether or not there is a bonus.
			string id = playerHs ["un"].ToString ();
			if (id.Equals (HallInfo.instance.player.username)) 
			{
				long bonus = long.Parse(playerHs["bonus"].ToString());
				Debug.Log("_____@:QQQQQ:"+bonus);
				if(bonus > 0)
				{
					Debug.Log("_____@:QQQQQ");
					showTaskChest st = InitShowTaskChest ();
					st.ShowCongratulations (bonus);
				}
				Debug.Log ("______@宝箱前——————："+HallInfo.instance.player.wingolds+"_____winbase:"+HallInfo.instance.player.winbase);
				HallInfo.instance.player.wingolds = 0;
				Debug.Log ("______@宝箱后——————："+HallInfo.instance.player.wingolds+"_____winbase:"+HallInfo.instance.player.winbase);
			}
		}

		/// <summary>
		/// Click handler that opens the chest panel in its fighting-up view instead of the
		/// congratulation view.
		/// </summary>
		public void SelfClickChest (GameObject e)
		{
			showTaskChest st = InitShowTaskChest ();
			st.ShowFightingUp ();
		}

		/// <summary>
		/// Spawns a new chest panel under FPanelHelper.mAnchor at z -200 and returns its
		/// showTaskChest component; each call makes another instance.
		/// </summary>
		public showTaskChest InitShowTaskChest ()
		{
			GameObject taskChestInfo = Instantiate (taskChestObj, Vector3.zero, Quaternion.identity) as GameObject;
			taskChestInfo.transform.parent = FPanelHelper.mAnchor;
			taskChestInfo.transform.localScale = Vector3.one;
			taskChestInfo.transform.localPosition = new Vector3 (0, 0, -200);
			showTaskChest st = taskChestInfo.GetComponent<showTaskChest> ();
			return st;
		}
		
		/// <summary>
		/// While isFirstMessage is still true (joining during compare), chip buttons are disabled
		/// and compareFirstTime is used; otherwise compare is used. Both also receive the raw
		/// message.
		/// </summary>
		private void handleCompareCard (string dataStr)
		{
			Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (dataStr);
			Debug.Log ("___isFirstMessage___#:"+isFirstMessage);
			if (isFirstMessage) 
			{
				gameObject.GetComponent<GameChipManager> ().disableChipButtons (true);
				gamePokersManager.compareFirstTime ((ArrayList)dataHash ["cardArr"],(ArrayList)dataHash ["pointArr"],dataStr);
			} 
			else 
			{
				gamePokersManager.compare ((ArrayList)dataHash ["cardArr"], (ArrayList)dataHash ["pointArr"],dataStr);
			}
		}
		
		/// <summary>
		/// Stores the result string for showGameResult, like handleGameResult.
		/// </summary>
		private void handleResult (string dataStr)
		{
				Debug.LogError(dataStr);
				gameResultStr = dataStr;
				
		}
		
		/// <summary>
		/// Same as the betting setup but for a non-banker, with one extra second taken off:
		/// totalTime 15 and costTime 4 give 10 remaining. It also resets the gate total labels.
		/// </summary>
		private void handleFirstTimeBettingData (string dataStr)
		{
				clearData (2);
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (dataStr);
				clock.SetActive (true);
				clock.GetComponent<GameClock> ().startInfo (Convert.ToInt32 (dataHash ["totalTime"]), Convert.ToInt32 (dataHash ["totalTime"]) - Convert.ToInt32 (dataHash ["costTime"]) - 1);
				gameObject.GetComponent<GameChipManager> ().enabledAvailableChipButtons (false);
				if (Base.IOS_IPHONE) 
				{
					betAgainButton.SetActive (true);
					betDoubleAgainButton.SetActive (true);
				}
				gameChipManager.clearTotalLabels ();
		}

		/// <summary>
		/// Runs only after both the room id and the table id are known. The enter-room reply sets
		/// fast_roomid and fast_rid and the room-info message sets fast_tableid, so whichever of
		/// the two arrives second fills the labels.
		/// </summary>
		public void checkRoomInfo()
		{
			if (fast_roomid == null || fast_rid == -1 || fast_tableid == -1)
			{
				return;
			}

			// Any table id above 1 is looked up as 1; 0 and 1 pass through unchanged. Example:
			// fast_tableid 3 looks up table 1.
			RoomInfo ri = RoomData.FindRoomByID (fast_roomid, fast_rid, fast_tableid <= 1 ? fast_tableid : 1);
			RoomData.selectRoom (ri);
			if (RoomData.currentChannelInfo != null)
			{
				// 拿到房间数据后的操作

				if (Base.IOS_IPAD || Base.PC)
				{
					roomBaseLabel.GetComponent<UISysFontLabel>().Text = "底注" + RoomData.currentChannelInfo.baseChip;
					roomNameLabel.GetComponent<UISysFontLabel>().Text = RoomData.currentChannelInfo.tableName;
				}
				else if (Base.IOS_IPHONE)
				{
					roomBaseLabel.GetComponent<UILabel>().text = "底注" + RoomData.currentChannelInfo.baseChip;
					roomNameLabel.GetComponent<UILabel>().text = RoomData.currentChannelInfo.tableName;
				}
				string tab = RoomData.currentChannelInfo.roomid;//111-03
				// Only the last two characters of roomid are compared; with "03" the part-banker
				// and banker-apply buttons are hidden. A roomid shorter than two characters makes
				// Substring throw.
				tab = tab.Substring(tab.Length-2);
				if (tab.Equals("03"))
				{
					GameBePartBtn.onlyOne.gameObject.SetActive(false);
					GameBePartBtn.onlyOne.label.SetActive(false);
					GameBeBankerButton.onlyOne.Apply.SetActive(false);
					GameBeBankerButton.onlyOne.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Applies room info: stores the table id, switches to the part-banker display when btype
		/// is 2, passes the message to the round recorder, restores the banker queue and jackpot
		/// id, then calls checkRoomInfo.
		/// </summary>
		public void handleRoomInfo (string roomInfoString)
		{
			Debug.Log ("_____pelteNo:" + roomInfoString);
			Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (roomInfoString);
			fast_tableid = int.Parse (dataHash["nTableId"].ToString ());
			if(dataHash.ContainsKey("btype"))
			{
				int btype = Convert.ToInt32(dataHash ["btype"]);
				if(btype == 2)
				{
					gamePlayerSeatManager.partBanker.SetActive(true);
					gamePlayerSeatManager.dealerObject.SetActive(false);
				}
			}
			gameRoundRecorder.handleRoomInfo (roomInfoString);
			
			// Both ApplyBossList and lotteryid are skipped when missing or empty.
			if (dataHash ["ApplyBossList"] != null && !dataHash ["ApplyBossList"].ToString ().Equals (string.Empty)) 
			{
				gameBankerManager.handleBankerListOldData ((ArrayList)(dataHash ["ApplyBossList"]));
			}

			if (dataHash ["lotteryid"] != null && !dataHash ["lotteryid"].ToString ().Equals (string.Empty)) 
			{
				jackpotId = dataHash ["lotteryid"].ToString ();
			}

			checkRoomInfo();

            if (dataHash.ContainsKey("part"))
            {
                HallInfo.instance.currentRoomInfo.minPartChip = Convert.ToInt64(dataHash["part"]);
            }
            // totlePartChip is ratio divided by 10 times minbosscoin. Example: ratio 5 and
            // minbosscoin 1000000 give 500000.
            if (dataHash.ContainsKey("ratio"))
            {
                HallInfo.instance.currentRoomInfo.totlePartChip = (long)((float.Parse(dataHash["ratio"].ToString()) / 10f) * HallInfo.instance.currentRoomInfo.minbosscoin);

                
            }
		}

		public void handleCurrentGroupInfo (string currentGroupInfoStr)
		{
			gameRoundRecorder.currentGroupInfo = currentGroupInfoStr;
		}
        /// <summary>
        /// The first call builds the player table and seats. Later calls end a round: recorder
        /// group info, then showGameResult, then coin updates, in that order.
        /// </summary>
        public void handlePlayerList(string playerListStr)
        {Debug.Log("______handlePlayerList________");
			if (!GamePlayerData.GetInstance ().isInitDone) 
			{Debug.Log("______handlePlayerList________11111");
					GamePlayerData.GetInstance ().handlePlayerList (playerListStr, gamePlayerSeatManager);
                    
                    //刷新等级

                    gameBankerManager.updateLevel();
			} 
			else 
			{Debug.Log("______handlePlayerList________222222");
				gameRoundRecorder.handleCurrentGroupInfo ();
                showGameResult();
				GamePlayerData.GetInstance ().updatePlayerCoins (playerListStr, gamePlayerSeatManager);
			}

			if (Base.IOS_IPHONE) 
			{
				// Binds the player's golds to the playerGolds setter in one direction. This runs
				// on every player-list message on iPhone.
				Binding.bind (HallInfo.instance.player,this,new Hashtable(){{"golds","playerGolds"}},BindingMode.ONE_WAY);
			}
		}
		
		/// <summary>
		/// Returns early when the message does not decode to a table.
		/// </summary>
		public void handleGrabData (string data)
		{
			Debug.Log ("handleGrabData=" + data);
			Hashtable grabDataHash = MiniJSON.jsonDecode (data) as Hashtable;

			if (grabDataHash == null)
			{
				return;
			}

			int result = -1;
			result = Convert.ToInt32 (grabDataHash ["result"]);
			// 玩家被踢下桌  0 房主踢    4 庄家踢 
			if (result == 0 || result == 4) 
			{
				string username = grabDataHash ["desname"].ToString ();
				if (username == HallInfo.instance.player.username) 
				{
					string kickOutNotice=Localization.instance.Get("be_kicked");
					if (Base.IOS_IPHONE) 
					{
						GameIPHONEMessageShowBoard.showBoard(kickOutNotice);
						
					}
					else if (Base.IOS_IPAD) 
					{
						GameMessageBoxBuilder.show (LoginSceneManager.rootPanel,kickOutNotice);
					}
				}
			}
		}
		
		/// <summary>
		/// nresult 0 is an accepted bet. It updates the bettor's coins, then another player's chip
		/// is animated onto the gate, while the local player's bet goes through checkSelfCoin. Any
		/// non-zero result goes to checkSelfCoin with that result.
		/// </summary>
		public void handleSomeBodyBet (string betStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (betStr);
				int result = Convert.ToInt32 (dataHash ["nresult"]);
				int chipType = Convert.ToInt32 (dataHash ["nBet"]);
				int gateType = Convert.ToInt32 (dataHash ["nGate"]);
				if (result == 0) 
				{
						int playerPos = gamePlayerSeatManager.getSeatIndex ((string)dataHash ["username"]);
						GamePlayerData.GetInstance ().updatePlayerCoins ((string)dataHash ["username"], playerPos, chipType);
						if (!((string)dataHash ["username"]).Equals (UserData.username)) {
								gameChipManager.anotherBet (playerPos, chipType, gateType, false);
						} else {
								gameChipManager.checkSelfCoin (result, chipType, gateType);
						}
				} 
				else 
				{
						gameChipManager.checkSelfCoin (result, chipType, gateType);
				}
		}
		
		/// <summary>
		/// nState 0 frees a normal seat and marks the player as unseated (pos -1). nState 1 is the
		/// banker leaving: the message is only stored here, and seat 0 is released later by
		/// handleSomeOneStandUpBanker.
		/// </summary>
		public void handlePlayerStandUp (string playerStandUpStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (playerStandUpStr);
				int state = Convert.ToInt32 (dataHash ["nState"]);
				if (state == 0) 
				{
						int pos = Convert.ToInt32 (dataHash ["nPos"]);
						Player p = GamePlayerData.GetInstance ().getPlayer (pos);
						gamePlayerSeatManager.seatPlayerStandUp (pos);
						p.pos = -1;
				}
				 else if (state == 1) 
			    {
						changeBankerStr = playerStandUpStr;
                        // Seat 0 is the banker seat; the notice is shown only when the leaving
                        // banker is the local user.
                        Player bankerPlayer = GamePlayerData.GetInstance().getPlayer(0);
                        if (bankerPlayer.username.Equals(UserData.username))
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
		/// Releases the banker seat saved by handlePlayerStandUp. It clears the banker and the
		/// recorder's banker scores and resets the local user's banker button. It returns at once
		/// when nothing is pending and clears the pending message afterwards.
		/// </summary>
		public void handleSomeOneStandUpBanker()
		{
			if (changeBankerStr == null || changeBankerStr.Equals (string.Empty))
			{
				return;
			}
			Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (changeBankerStr);
			int result = Convert.ToInt32 (dataHash ["nState"]);

			Player bankerPlayer = GamePlayerData.GetInstance().getPlayer(0);
			if(bankerPlayer != null)
			{
				gamePlayerSeatManager.seatPlayerStandUp(0);
				bankerPlayer.pos = -1;
				GamePlayerData.GetInstance().bankerPlayer = null;
				gameRoundRecorder.cleanAllData();
				gameRoundRecorder.resetBankerScoreShow();
				
				if(bankerPlayer.username.Equals(UserData.username))
				{
					changeBeBankerButtonStatus(false);
				}
			}
			changeBankerStr = null;
		}

		/// <summary>
		/// Results 1 to 3 are refusals shown as localized notices. Result 0 seats the named player:
		/// someone already seated moves from their old seat, someone unseated takes nPos.
		/// </summary>
		public void handlePlayerSeatDown (string playerSeatDownStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (playerSeatDownStr);
				int result = Convert.ToInt32 (dataHash ["result"]);
				if (result == 1) 
				{
						if (Base.IOS_IPHONE)
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("seatResult1", string.Empty));
						} 
						else if (Base.IOS_IPAD)
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("seatResult1", string.Empty));
						}
				}
				else if (result == 2) 
				{
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("seatResult2", string.Empty));
						}
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("seatResult2", string.Empty));
						}
				}
				else if (result == 3)
				{
						if (Base.IOS_IPHONE)
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("seatResult3", string.Empty));
						} 
						else if (Base.IOS_IPAD)
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("seatResult3", string.Empty));
						}
				} 
				else if (result == 0) 
				{
						string username = (string)dataHash ["username"];
						if (!username.Equals (string.Empty)) 
						{
								int pos = Convert.ToInt32 (dataHash ["nPos"]);
								Player p = GamePlayerData.GetInstance ().getPlayer (username);
								if (p.pos != -1) 
								{
										int oldPos = p.pos;
										gamePlayerSeatManager.seatPlayerChangeSeat (oldPos, pos);
								} 
								else
								{
										p.pos = pos;
										gamePlayerSeatManager.noSeatPlayerSeat (p);
								}
						}
				}
		}
		
		public void handleBankerInfo (string bankerInfoStr)
		{
				gameBankerManager.handleBankerInfoList (bankerInfoStr);
		}

		public void handleBePart(string bePartInfoStr)
		{
			gameBankerManager.handleBePartBanker (bePartInfoStr);
		}

		public void handleUnPart(string unPartInfoStr)
		{
			gameBankerManager.handleUnPart (unPartInfoStr);
		}

		public void handlePartList(string listStr)
		{
			gameBankerManager.handlePartList (listStr);
		}

		/// <summary>
		/// Acts only when gid, rid, rtype and ridx all match the current game and room. Type 0 is a
		/// part-banker payout: if the local user's uid is in list, the share notice is shown and
		/// the method returns.
		/// </summary>
		public void handlePartMsg(string msgStr)
		{
			Hashtable msgHash = (Hashtable)MiniJSON.jsonDecode (msgStr);
			if (Convert.ToInt32 (msgHash ["gid"]) == Configs.GameType && HallInfo.instance.currentRoomInfo.roomid.Equals (msgHash ["rid"].ToString ()) && HallInfo.instance.currentRoomInfo.type == Convert.ToInt32 (msgHash ["rtype"]) && HallInfo.instance.currentRoomInfo.rid == Convert.ToInt32 (msgHash ["ridx"]))
			{
				int type = Convert.ToInt32(msgHash["type"]);
				switch(type)
				{
				case 0:
					long bo = long.Parse(msgHash["bonus"].ToString());
					ArrayList tl = msgHash["list"] as ArrayList;
					long totalChips = GameBePartBtn.onlyOne.GetOldChips();
					foreach(object o1 in tl)
					{
						int ui = Convert.ToInt32(o1);
						long oldChip = GameBePartBtn.onlyOne.GetOldChipsByUid(ui);
						if(ui == HallInfo.instance.player.uid)
						{
							PartBanderMessage.Show(PartBanderMessage.TYPE.SHARE,Localization.instance.Get("part_msg_share"));
							return;
						}
					}
				
					// Otherwise the bonus is scaled by the biggest partner's share of the old chip
					// total. Example: bonus 300000, partner golds 50000, total 100000 gives
					// 150000, and because that is above 100000 the message with the amount is
					// used.
					Player pw = GameBePartBtn.onlyOne.GetOldMaxChipsPlayer();
					if(pw != null)
					{
						bo = (long)((float)bo*(float)pw.golds/totalChips);
						if(bo > 100000)
						{
							PartBanderMessage.Show(PartBanderMessage.TYPE.WIN,string.Format(Localization.instance.Get("part_msg_win"),pw.nickname,NumberUtil.formatAddDou(bo.ToString())));
						}
						else
						{
							PartBanderMessage.Show(PartBanderMessage.TYPE.WIN,string.Format(Localization.instance.Get("part_msg_win2"),pw.nickname));
						}
					}
					break;
				case 1:
					break;
				}
			}
		}
		
		/// <summary>
		/// Each result code shows its own localized notice. Code 0 has no callback, code 2 retries
		/// the connection after the notice, and every other code leaves for the hall after it.
		/// </summary>
		public void handleEnterRoom (string enterRoomStr)
		{
			Debug.Log ("______进入房间——————————:"+enterRoomStr);
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (enterRoomStr);
				int enterResult = Convert.ToInt32 (dataHash ["result"]);

				switch (enterResult) 
				{
				case 0:
						
					if (Base.IOS_IPHONE) 
					{
						GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResult1", string.Empty));
						
					}
					else if (Base.IOS_IPAD) 
					{
						GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResult1", string.Empty));
					}
					break;
				case 1:
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResult2", string.Empty), new GameIPHONEMessageShowBoard.ShowDone (toHall));
							
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResult2", string.Empty), new GameMessageBox.ShowDone(toHall));
						}
						break;
				case 2:
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResult3", string.Empty), new GameIPHONEMessageShowBoard.ShowDone (retrylater));
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResult3", string.Empty), new GameMessageBox.ShowDone(retrylater));
						}
						break;
				case 3:
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResult4", string.Empty), new GameIPHONEMessageShowBoard.ShowDone (toHall));
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResult4", string.Empty), new GameMessageBox.ShowDone(toHall));
						}
						break;
				case 4:
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResult5", string.Empty), new GameIPHONEMessageShowBoard.ShowDone (toHall));
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResult5", string.Empty), new GameMessageBox.ShowDone(toHall));
						}
						break;
				case 5:
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResult6", string.Empty), new GameIPHONEMessageShowBoard.ShowDone (toHall));
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResult6", string.Empty), new GameMessageBox.ShowDone(toHall));
						}
						break;
				case 6:
                        if (Base.IOS_IPHONE)
                        {
                            GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("inRoomResult7", string.Empty), new GameIPHONEMessageShowBoard.ShowDone(toHall));
                        }
                        else if (Base.IOS_IPAD)
                        {
                            GameMessageBoxBuilder.show(LoginSceneManager.rootPanel, LangPack.getLang("inRoomResult7", string.Empty), new GameMessageBox.ShowDone(toHall));
                        }
						break;
				case 7:
                        if (Base.IOS_IPHONE)
                        {
                            GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("inRoomResult8", string.Empty), new GameIPHONEMessageShowBoard.ShowDone(toHall));
                        }
                        else if (Base.IOS_IPAD)
                        {
                            GameMessageBoxBuilder.show(LoginSceneManager.rootPanel, LangPack.getLang("inRoomResult8", string.Empty), new GameMessageBox.ShowDone(toHall));
                        }
						break;
				case 8:
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResult9", string.Empty), new GameIPHONEMessageShowBoard.ShowDone (toHall));
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResult9", string.Empty), new GameMessageBox.ShowDone(toHall));
						}
						break;
				case 9:
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResult10", string.Empty), new GameIPHONEMessageShowBoard.ShowDone (toHall));
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResult10", string.Empty), new GameMessageBox.ShowDone(toHall));
						}
						break;
				default:
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("inRoomResultX", string.Empty), new GameIPHONEMessageShowBoard.ShowDone (toHall));
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("inRoomResultX", string.Empty), new GameMessageBox.ShowDone(toHall));
						}
						break;
				}
				
				// The room ids are stored only on success and are needed by checkRoomInfo.
				if (enterResult == 0) 
				{
						fast_rid = Convert.ToInt32 (dataHash ["rid"]);
						fast_roomid = (string)dataHash ["roomid"];
				}

				// The chest progress is refreshed only when both wingolds and winbase are present.
				if(dataHash.ContainsKey("wingolds") && dataHash.ContainsKey("winbase"))
				{
					HallInfo.instance.player.wingolds = long.Parse(dataHash["wingolds"].ToString());
					HallInfo.instance.player.winbase = long.Parse(dataHash["winbase"].ToString());
					SetChestScrollbar();
				}
				checkRoomInfo();

		}
		
		/// <summary>
		/// Forwards an item use between two players to the seat manager with its bonus chips and
		/// charm values.
		/// </summary>
		public void handleSomeBodyUseItem (string userItemStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (userItemStr);
				string fromName = (string)dataHash ["fromname"];
				string toName = (string)dataHash ["toname"];
				int itemId = Convert.ToInt32 (dataHash ["nPid"]);
				int chipValue = Convert.ToInt32 (dataHash ["nBonusChips"]);
				int charmValue = Convert.ToInt32 (dataHash ["nBonusCharms"]);
				gamePlayerSeatManager.handleItemUse (fromName, toName, itemId, chipValue, charmValue);
				
		}
		
		
		/// <summary>
		/// Only stores the result; handlePlayerList shows it through showGameResult once the new
		/// coin list arrives.
		/// </summary>
		public void handleGameResult (string resultStr)
		{
			Debug.Log("______#牌九————结果："+resultStr);
				gameResultStr = resultStr;
		}

        /// <summary>
        /// 游戏结果
        /// </summary>
        public void showGameResult()
        {
            //游戏结果
            if (gameResultStr != null)
            {
                // Order matters here: ClearingWin counts this player's mine values into the chest
                // progress before the recorder and seats show the per-seat results.
                Hashtable dataHash = MiniJsonExtensions.hashtableFromJson(gameResultStr);
                ArrayList mineList = (ArrayList)dataHash["mine"];

                ClearingWin(mineList);

                gameRoundRecorder.handleMineResult(mineList);

                gameRoundRecorder.handleSeatReuslt((ArrayList)dataHash["nPosGolds"]);

                gamePlayerSeatManager.handlePlayerSeatData((ArrayList)dataHash["nPosGolds"], (ArrayList)dataHash["nPosTimes"]);

                //玩家经验更新
                GamePlayerData.GetInstance().selfPlayer.exps += Convert.ToInt32(dataHash["ndeltexp"]);
                // Clearing the stored result makes it apply only once, even if more player lists
                // arrive.
                gameResultStr = null;
            }

			if (lotteryStr != null)
			{
				HandleLOTTERY(lotteryStr);
				lotteryStr = null;
			}

			// 新手引导
			if (newPlayerFinishStr != null)
			{
				// The stored message is cleared before use, so the bonus dialog is shown once;
				// btype and bvalue are copied only when present.
				Hashtable npBonusMsg = MiniJsonExtensions.hashtableFromJson (newPlayerFinishStr);
				newPlayerFinishStr = null;
				
				HallInfo.instance.player.jjtimes = 0;
                HallInfo.instance.player.newPlayerFinish = 1; 
				if (npBonusMsg.ContainsKey ("btype")) 
				{
					HallInfo.instance.player.newp_bonustype = npBonusMsg ["btype"].ToString ();
				}
				if (npBonusMsg.ContainsKey ("bvalue")) 
				{
					HallInfo.instance.player.newp_bonusvalue = Convert.ToInt32 (npBonusMsg ["bvalue"]);
				}
				FPAlertDialog.show(gameObject, "handleNewPlayerFinish", FPAlertDialog.AlertStyle.Message, Localization.Localize("newplayerfinish"), true);
			}
        }
		
		/// <summary>
		/// type 0 is a player entering, 1 a banker change, 2 a player leaving, 3 a level change, 4
		/// a five-part notice, and 7 a new-player finish that is stored for showGameResult.
		/// </summary>
		public void handleGameMsg (string msgStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (msgStr);
				int type = Convert.ToInt32 (dataHash ["type"]);
				
				if (type == 0) 
				{
						GamePlayerData.GetInstance ().handlePlayerIn (msgStr, gamePlayerSeatManager);
				} 
				else if (type == 1) 
				{
					// Banker changes are ignored in rooms whose id ends in "03", the same rule as
					// in checkRoomInfo.
					string tab = RoomData.currentChannelInfo.roomid;//111-03
					tab = tab.Substring(tab.Length-2);
					if(tab.Equals("03"))
					{
						return;
					}

					Debug.Log(msgStr);
					int btype = Convert.ToInt32 (dataHash ["btype"]);
					// btype 2 switches the table to part-banker mode: seat 0 is emptied, no single
					// banker remains, and the local banker button follows whether the user is in
					// the banker list.
					if(btype == 2)
					{
						GameBePartBtn.onlyOne.Statue = 2; 
						gamePlayerSeatManager.seatPlayerStandUp(0);
						gameRoundRecorder.partBankerLabel.GetComponent<UILabel>().text = "$" + NumberUtil.formatLongNumber(dataHash["nCoins"].ToString(), 7);
						gamePlayerSeatManager.partBanker.SetActive(true);
						gamePlayerSeatManager.dealerObject.SetActive(false);
						GamePlayerData.GetInstance().bankerPlayer = null;
						if(gameBankerManager.checkIsInList(HallInfo.instance.player.username))
						{
							GameBeBankerButton.onlyOne.isBanker = true;
						}
						else
						{
							GameBeBankerButton.onlyOne.isBanker = false;
						}
					}
					else
					{
						// Any other btype first leaves part-banker mode if it was on and releases
						// a pending banker stand-up, then seats the named player as banker; an
						// empty username leaves the table without a banker.
						if(GameBePartBtn.onlyOne.Statue == 2)
						{
							GameBePartBtn.onlyOne.Statue = 0;
							GameBePartBtn.onlyOne.ClearPartBanderList();//清理入股金额
							gamePlayerSeatManager.partBanker.SetActive(false);
							gamePlayerSeatManager.dealerObject.SetActive(true);
						}
						handleSomeOneStandUpBanker();
						string username = (string)dataHash ["username"];
						if (username.Equals (string.Empty)) 
						{
								if (GamePlayerData.GetInstance().bankerPlayer != null) 
								{
									gamePlayerSeatManager.seatPlayerStandUp(0);
								}
								return;
						}
						// A banker not yet in the table is created from the message fields and
						// added to it. An unseated one takes nPos, and one seated elsewhere (pos
						// above 0) moves to nPos. One already at pos 0 is only removed from the
						// banker queue.
						if(!GamePlayerData.GetInstance().playerTable.ContainsKey(username))
						{
							Player p = new Player();
							p.golds = Int64.Parse((string)dataHash["nCoins"]);
							p.goldStr = (string)dataHash["nCoins"];
							p.pos = Convert.ToInt32(dataHash["nPos"]);
							p.vip = Convert.ToInt32(dataHash["nVip"]);
							p.nickname = (string)dataHash["nickname"];
							p.username = (string)dataHash["username"];
							p.level = Convert.ToInt32(dataHash["nLevel"]);
							gamePlayerSeatManager.createPlayer(p,false);
							GamePlayerData.GetInstance().playerTable.Add(p.username,p);
							GamePlayerData.GetInstance().bankerPlayer = p;
						}
						else
						{
							Player player = (Player)GamePlayerData.GetInstance().playerTable[username];
							if (player.pos == -1) 
							{
								gameRoundRecorder.resetBankerScoreShow();
								gamePlayerSeatManager.seatPlayerStandUp(0);
								player.pos = Convert.ToInt32(dataHash["nPos"]);
								gamePlayerSeatManager.noSeatPlayerSeat(player);
								GamePlayerData.GetInstance().bankerPlayer = player;
							} 
							else if (player.pos > 0)
							{
								gameRoundRecorder.resetBankerScoreShow();
								gamePlayerSeatManager.seatPlayerStandUp(0);
								gamePlayerSeatManager.seatPlayerChangeSeat(player.pos, Convert.ToInt32(dataHash["nPos"]));
								GamePlayerData.GetInstance().bankerPlayer = player;
							}
							gameBankerManager.removeBankerFromList(username,true);
						}
						gameRoundRecorder.resetBankerScoreShow();
					}
				} 
				else if (type == 2) 
				{
						GamePlayerData.GetInstance ().handlePlayerOut (msgStr, gamePlayerSeatManager);
				}
				else if(type == 3)
				{
						((Player)GamePlayerData.GetInstance().playerTable[(string)dataHash["username"]]).level = Convert.ToInt32(dataHash["nLevel"]);
				}
				else if(type == 4)
				{
					try
					{
						// info must hold five comma-separated parts; with fewer, the index throws
						// and the notice is skipped and only logged.
						string[] chartpers = ((string)dataHash["info"]).Split(',');
						string notice = "东"+chartpers[0]+" 南"+chartpers[1]+" 西"+chartpers[2]+" 北"+chartpers[3]+" 庄"+chartpers[4];
						GameNotificationBoard.showBoard(notice);
					}
					catch(Exception e)
					{
						print(e.ToString());
					}
				}
				else if(type == 7)
				{
					newPlayerFinishStr = msgStr;
				}
				
				
		}

		/// <summary>
		/// Replays a repeat bet. Results 1 to 3 only show a notice and return.
		/// </summary>
		public void handleLastBet (string lastBetStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (lastBetStr);
				int result = Convert.ToInt32 (dataHash ["nresult"]);
				int sign = Convert.ToInt32 (dataHash ["nSign"]);
				
				if (result == 1 || result == 2 || result == 3) 
				{
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("betLastResult" + result, string.Empty));
							
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("betLastResult" + result, string.Empty));
						}
						return;
				}

				string username = (string)dataHash ["username"];
				string nTotal = (string)dataHash ["nTotal"];
				
				
                ArrayList lastBetArrayList = (ArrayList)dataHash["list"];
				// A missing username counts as the local player. Only result 0 replays the listed
				// chips.
				if (UserData.username.Equals (username) || username == null) 
				{
						if (result == 0) 
						{
								for (int i = 0; i < lastBetArrayList.Count; i++) 
								{
										Hashtable betHash = (Hashtable)lastBetArrayList [i];
										int ChipSets = Convert.ToInt32 (betHash ["ChipSets"]);
										int bChip = Convert.ToInt32 (betHash ["bChip"]);
										int bGate = Convert.ToInt32 (betHash ["bGate"]);

										// Chip types below 5 are placed ChipSets times. Type 5 is
										// placed as five chips of type 4 per set, so ChipSets 2
										// gives 10 calls. Types above 5 are skipped.
										if (bChip < 5)
										{
											for (int j = 0; j < ChipSets; j++)
											{
												gameChipManager.selfLastBet(bGate, bChip);
											}

										} 
										else if (bChip == 5)
										{
											for (int j = 0; j < ChipSets * 5; j++)
											{
												gameChipManager.selfLastBet(bGate, bChip - 1);
											}
										}
										else 
										{
											continue;
										}
								}
						}
				} 
				else
				{
						// For another player, nothing is drawn unless the result is 0; each chip
						// is animated from that player's seat with the last-bet flag set.
						if (result != 0)
								return;
					
						int pos = GamePlayerData.GetInstance ().getPlayer (username).pos;
						for (int i = 0; i < lastBetArrayList.Count; i++) 
						{
								Hashtable betHash = (Hashtable)lastBetArrayList [i];
								int ChipSets = Convert.ToInt32 (betHash ["ChipSets"]);
								int bChip = Convert.ToInt32 (betHash ["bChip"]);
								int bGate = Convert.ToInt32 (betHash ["bGate"]);

								for (int j = 0; j < ChipSets; j++)
								{
										gameChipManager.anotherBet (pos, bChip, bGate, true);
								}
						}
				}
		}
		
		public void handleFriend (string friendStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (friendStr);
				string fusername = (string)dataHash ["fusername"];
				int nrel=Convert.ToInt32(dataHash["nrel"]);
				// When the local user is the target (fusername), a request box is opened;
				// otherwise nrel chooses the notice for the sender.
				if (UserData.username.Equals (fusername)) 
				{
						GameBeFriendMessageBox.newGameBeFriendMessageBox((string)dataHash ["username"], nrel);
				}
				else if (nrel == 0) 
				{
						//"成功添加牌友" 
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard("成功添加牌友:\n" + WWW.UnEscapeURL((string)dataHash ["fnickname"]));
						}
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel,  "成功添加牌友:\n" + WWW.UnEscapeURL((string)dataHash ["fnickname"]));
						}
				}
				else if(nrel == 1)
				{
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("beFriendResult1", string.Empty));
							
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("beFriendResult1", string.Empty));
						}
				}
				else if(nrel == -1)
				{
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("beFriendResultM1", string.Empty));
							
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("beFriendResultM1", string.Empty));
						}
				}
				else if(nrel == -2)
				{
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("beFriendResultM2", string.Empty));
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("beFriendResultM2", string.Empty));
						}
				}
				else if(nrel == -3)
				{
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("beFriendResultM3", string.Empty));
							
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("beFriendResultM3", string.Empty));
						}
				}
				else if(nrel == -4)
				{
						if (Base.IOS_IPHONE) 
						{
							GameIPHONEMessageShowBoard.showBoard (LangPack.getLang ("beFriendResultM4", string.Empty));
							
						} 
						else if (Base.IOS_IPAD) 
						{
							GameMessageBoxBuilder.show (LoginSceneManager.rootPanel, LangPack.getLang ("beFriendResultM4", string.Empty));
						}
				}
				
		}

		
		
		/// <summary>
		/// Only code 2, used at the start of a round, does anything: it hides seat borders, clears
		/// chips and cards, and hides the account cover.
		/// </summary>
		private void clearData (int inStatus)
		{
				if (inStatus == 2) // 开局清除
				{
						gamePlayerSeatManager.hideAllBorders ();
						gameChipManager.cleanData ();
						gamePokersManager.cleanData ();
						gameAccountCoverManager.hideGameAccountCover ();
				} 
		}
		
		public void handlePlayerCoinUpdate (string updateStr)
		{
				Hashtable dataHash = (Hashtable)MiniJSON.jsonDecode (updateStr);
				int bonusCoin = Convert.ToInt32 (dataHash ["nDeltGold"]);
				// The gold-change effect is shown only while the local player is seated; the gold
				// string is updated either way.
				if (GamePlayerData.GetInstance ().selfPlayer.pos != -1) 
				{
                        GamePlayerData.GetInstance().selfPlayer.playerGameObject.GetComponent<GameSitDownPlayerInfo>().showGoldChange(bonusCoin);
				}
				string selfCoin = (string)dataHash ["nGold"];
				GamePlayerData.GetInstance ().selfPlayer.goldStr = selfCoin;
		}
		
		/// <summary>
		/// Closes betting: blocks bets, resets and hides the clock, and on iPhone hides the repeat
		/// buttons.
		/// </summary>
		public void clockCountDown ()
		{
				this.gameObject.GetComponent<GameChipManager> ().disableBet ();
				clock.GetComponent<GameClock> ().reset ();
				clock.SetActive (false);
				if (Base.IOS_IPHONE) 
				{
						betAgainButton.SetActive (false);
						betDoubleAgainButton.SetActive (false);
				}
		}
		
		public void handleEmoData (string msgData)
		{
			// iPad and PC look up the emoji panel by name; iPhone uses the assigned
			// gameEmoManager.
			if (Base.IOS_IPAD || Base.PC)
			{
				GameObject.Find("GameEmoChoosePanel").GetComponent<GameEmoManager>().handleEmoData(msgData);
			}
			else if (Base.IOS_IPHONE)
			{
				gameEmoManager.GetComponent<GameEmoManager>().handleEmoData(msgData);
			}
		}
		
		/**
		 * 上庄按钮
		 * */
		public GameObject beBankerButton;
		/**
		 * 更改上庄按钮状态
		 * */
		public void changeBeBankerButtonStatus (bool isBanker)
		{
			beBankerButton.GetComponent<GameBeBankerButton>().isBanker=isBanker;
		}
		/**
		 * 显示或隐藏上庄按钮
		 * */
		public void isShowBeBankerButton(bool isShow)
		{
			beBankerButton.GetComponent<GameBeBankerButton>().isShow=isShow;
		}

		/// <summary>
		/// Callback for the retry-later notice; it only acts while still in the game.
		/// </summary>
		void retrylater ()
		{
			if (Global.isInGame ()) 
			{
				ByteSocketHanler.onlyone.GetComponent<SocketHandler>().testBreak();
			}
		}

		/// <summary>
		/// Callback for most enter-room failures; it leaves the game only while still in it.
		/// </summary>
		void toHall ()
		{
			if (Global.isInGame ()) 
			{
				QuitButtonScript.Quit();
			}
		}
		
		public void handleMassItemData (string msgBody)
		{
				Hashtable itemHash = (Hashtable)MiniJSON.jsonDecode (msgBody);
				int itemId = Convert.ToInt32 (itemHash ["nPid"]);
				string fromName = (string)itemHash ["fromname"];
				ArrayList toNameArray = (ArrayList)itemHash ["toname"];
				int charmValue = Convert.ToInt32 (itemHash ["nBonusCharms"]);
				long chipValue = Convert.ToInt64 (itemHash ["nBonusChips"]);
				gamePlayerSeatManager.handleMassItem (fromName, toNameArray, itemId, chipValue, charmValue);
		}

		/// <summary>
		/// Chest message saved by ShowTaskChestDelay until ClearingWin shows it.
		/// </summary>
		private string dataStrDelay = null;
		// 刷新宝箱进度条
		void SetChestScrollbar ()
		{
			// The bar size is wingolds divided by winbase. Example: 300 over 1000 gives 0.3.
			chestSlider.barSize = float.Parse (HallInfo.instance.player.wingolds.ToString ()) / float.Parse (HallInfo.instance.player.winbase.ToString ());
		}


		/// 当前游戏 赢了分数后更新宝箱进度条
		void ClearingWin (ArrayList chips)
		{
			// Sums the player's result entries. Only a positive total is added to the chest
			// progress, then any delayed chest message is shown and the bar refreshed. A negative
			// total sets isShowDiscount, and zero changes neither.
			long total = 0;
			for (int ti = 0;ti < chips.Count;ti ++) {
				total += long.Parse (chips [ti].ToString ());
			}
			if (total > 0) {
				HallInfo.instance.player.wingolds += total;	
				
			} 
			if(dataStrDelay != null){
				ShowTaskChest(dataStrDelay);
				dataStrDelay = null;
			}
			SetChestScrollbar ();

			if(total<0)
				isShowDiscount=true;

		}

		/// <summary>
		/// True until the first non-shuffle status has restored the table's chips; it makes compare
		/// use compareFirstTime for a mid-round join.
		/// </summary>
		private bool isFirstMessage = true;
}
