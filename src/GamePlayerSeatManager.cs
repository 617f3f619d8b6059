/*
 * Lays out a card table of a banker spot (position 0) and 13 seats (1 to 13), and keeps one UI
 * widget per player in the room. Seated players get a widget on tablePanel at seatPosArray[pos],
 * and standing players (pos -1) get one in the scrollable grid. Two Hashtables keyed by username
 * map each player to their widget. An empty seat n is shown by emptySeatArray[n-1], and
 * dealerObject stands in for an empty banker spot, so every seat change must toggle the matching
 * one. Outgoing seat requests go through SocketHandler. The same widgets also host item
 * animations, gold updates and end-of-round win/lose borders.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;
using GardeVio.Social;

public class GamePlayerSeatManager : MonoBehaviour {
	//common	
	//座位位置ArrayList
	ArrayList seatPosArray = new ArrayList();
	
	/// <summary>
	/// Picks the expanded (true) or compact (false) layout of the standing-player grid in
	/// changeNonePlayerTableUpdate; only changeNonePlayerTable sets it.
	/// </summary>
	bool isDetail = false;
	
	//已入座用户Hashtable, key为username
	Hashtable playerSeatedTable = new Hashtable();
	
	//未入座用户Hashtable, key为username
	Hashtable playerNoneSeatedTable = new Hashtable();
	
	/// <summary>
	/// Fetched once in Awake, so empytSitDownButtonClicked must not run before Awake.
	/// </summary>
	SocketHandler socketHandler;
	
	//对象化	
	//空座位图
	public GameObject emptySeatPerfab;
	/// <summary>
	/// Holds the 13 empty-seat buttons in seat order, so seat n is element n-1. There is no button
	/// for the banker spot.
	/// </summary>
	ArrayList emptySeatArray = new ArrayList();
	
	//入座玩家
	public GameObject playerSitDownSeatPerfab;
	
	//游戏背景
	public GameObject tablePanel;
	
	//场外玩家
	public GameObject gameNoSeatPlayerPerfab;
	/// <summary>
	/// The grid object must carry UIGrid, UIPanel and UIDraggablePanel components, because several
	/// methods fetch them without a null check.
	/// </summary>
	public GameObject noSeatPlayerPanelGridObject;
	ArrayList nonSeatPlayerArray = new ArrayList();
	
	/// <summary>
	/// Instances must carry UISprite and GameItemAnimation, which handleItemUse and handleMassItem
	/// fetch directly.
	/// </summary>
	public GameObject GameItemAnimationPerfab;
	
	//庄家的展示
	public GameObject dealerObject;
	//Banner的显示对象，默认情况是false
	public GameObject partBanker;
	

	/// <summary>
	/// seatPosArray must be filled before the loop reads it: index 0 is the banker spot and 1 to 13
	/// are the seats. Every later lookup by player.pos relies on this order.
	/// </summary>
	void Awake () {
		seatPosArray.Add(GameConfigs.bankerPos);
		seatPosArray.Add(GameConfigs.seat1Pos);
		seatPosArray.Add(GameConfigs.seat2Pos);
		seatPosArray.Add(GameConfigs.seat3Pos);
		seatPosArray.Add(GameConfigs.seat4Pos);
		seatPosArray.Add(GameConfigs.seat5Pos);
		seatPosArray.Add(GameConfigs.seat6Pos);
		seatPosArray.Add(GameConfigs.seat7Pos);
		seatPosArray.Add(GameConfigs.seat8Pos);
		seatPosArray.Add(GameConfigs.seat9Pos);
		seatPosArray.Add(GameConfigs.seat10Pos);
		seatPosArray.Add(GameConfigs.seat11Pos);
		seatPosArray.Add(GameConfigs.seat12Pos);
		seatPosArray.Add(GameConfigs.seat13Pos);
		
		// Starts at 1 because the banker spot has no empty button. For example, i = 1 gets
		// seat1Pos and is stored at emptySeatArray[0].
		for(int i = 1; i < 14; i++) {
			//生成
			GameObject emptySeat = (GameObject)Instantiate(emptySeatPerfab,new Vector3(0,0,0),Quaternion.identity);
			GameSitDownButton gameSitDownButton = emptySeat.GetComponent<GameSitDownButton>();
			gameSitDownButton.index = i;
			BGTools.FindChild(emptySeat,"Background").GetComponent<UISprite>().depth = 500;
			
			//设置位置
			emptySeat.transform.parent = tablePanel.transform;
			emptySeat.transform.localScale = new Vector3(1,1,1);
			// Set after parenting, so the position is relative to tablePanel.
			emptySeat.transform.localPosition = (Vector3)seatPosArray[i];
			
			//加入对象
			emptySeatArray.Add(emptySeat);
		}
		
		socketHandler = ByteSocketHanler.onlyone.GetComponent<SocketHandler>();
		
	}
	
	/// <summary>
	/// Only the empty-seat buttons are destroyed here.
	/// </summary>
	void OnDestroy() {
		foreach(GameObject gameObject in emptySeatArray) {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// When the be-banker button is showing, a stand-up request is sent before the seat request, so
	/// the two messages go out in that order.
	/// </summary>
	public void empytSitDownButtonClicked(int index) {
		if(GameBeBankerButton.onlyOne && GameBeBankerButton.onlyOne.isShow) {
			//发送站起
			socketHandler.sendStandUp();
		}
		//发送入座
		socketHandler.sendSeat(index);
	}
	
	//创建一个用户
	public void createPlayer(Player player, bool isNew) {
		// pos -1 means standing. Any other value indexes seatPosArray, so it must be 0 to 13.
		if(player.pos != -1) {
			//清除重复
			if(playerSeatedTable[player.username] != null) {
				// A username that is already seated is ignored: no second widget is made, and the
				// existing one is not updated.
				return;
			}
			
			//实例化
			GameObject playerSitDownSeat = (GameObject)Instantiate(playerSitDownSeatPerfab,new Vector3(0,0,0),Quaternion.identity);
			playerSitDownSeat.transform.parent = tablePanel.transform;
			playerSitDownSeat.transform.localScale = new Vector3(1,1,1);
			playerSitDownSeat.transform.localPosition = (Vector3)seatPosArray[player.pos];
			// Hides the empty button for this seat, or hides the dealer for pos 0.
			playerSitDown(player.pos);
			
			
			//设信息
			GameSitDownPlayerInfo gameSitDownPlayerInfo = playerSitDownSeat.GetComponent<GameSitDownPlayerInfo>();
			if(player.pos == 0) {
				if(isNew) {//是否是房主
					//清除场况数据和庄的显示
					gameObject.GetComponent<GameRoundRecorder>().cleanAllData();
					gameObject.GetComponent<GameRoundRecorder>().resetBankerScoreShow();
				}
				GamePlayerData.GetInstance().bankerPlayer = player;
				
				gameSitDownPlayerInfo.isBanker = true;
				if(player.username.Equals(UserData.username)) {
					//修改、隐藏 设置庄家按钮
					gameObject.GetComponent<GameSceneManager>().changeBeBankerButtonStatus(false);
					gameObject.GetComponent<GameSceneManager>().isShowBeBankerButton(false);
					//FeedReuqest 看看自己什么时候ba 庄
					FeedRequest.seedFeed(FeedNO.FEED_BANKER,null,string.Empty);
				} else {
					gameObject.GetComponent<GameSceneManager>().beBankerButton.SetActive(true);
				}
				// Runs after bankerPlayer is set above, so isSelfBanker sees this player.
				if(GamePlayerData.GetInstance().isSelfBanker()) {
					//隐藏下注按钮
					gameObject.GetComponent<GameChipManager>().disableChipButtons(false);
				}
			}
			gameSitDownPlayerInfo.playerInfo = player;
			gameSitDownPlayerInfo.setGold();
			gameSitDownPlayerInfo.toNoramlaStatus();
			// Links the Player back to its widget, so other code can reach it from the Player.
			player.playerGameObject = playerSitDownSeat;
			
			if(isNew) {//是否是座位变更(通过是否新加入判定)
				gameSitDownPlayerInfo.showEffect();
			}
			
			// Called after pos-dependent state is set, with the seat number, for example 0 for the
			// banker.
			gameSitDownPlayerInfo.changeExpendPos(player.pos);
			
			// Cannot hit a duplicate key, because the check above returned early for any seated
			// username.
			playerSeatedTable.Add(player.username,playerSitDownSeat);
			if(Base.IOS_IPHONE) {
				noSeatPlayerPanelGridObject.GetComponent<UIGrid>().Reposition();
				noSeatPlayerPanelGridObject.GetComponent<UIDraggablePanel>().ResetPosition();
			}
		} else {
			//实例化
			GameObject gameNoSeatPlayer = (GameObject)Instantiate(gameNoSeatPlayerPerfab,new Vector3(0,0,0),Quaternion.identity);
			GameNoneSeatPlayerInfo gameNoneSeatPlayerInfo = gameNoSeatPlayer.GetComponent<GameNoneSeatPlayerInfo>();
			
			//将场外玩家加入场外单元格里
			gameNoSeatPlayer.transform.parent = noSeatPlayerPanelGridObject.transform;
			gameNoSeatPlayer.transform.localPosition = new Vector3(0,0,0);
			gameNoSeatPlayer.transform.localScale = new Vector3(1,1,1);
			
			//设信息
			gameNoneSeatPlayerInfo.playerInfo = player;
			gameNoneSeatPlayerInfo.updateDataShow();
			// The UIPanel component is removed from this instance after its data is shown.
			Destroy(gameNoneSeatPlayerInfo.GetComponent<UIPanel>());
			
			player.playerGameObject = gameNoSeatPlayer;
			
			// Only the first widget for a username is recorded; a later one for the same name is
			// still created and parented.
			if(!playerNoneSeatedTable.ContainsKey(player.username)) {
				playerNoneSeatedTable.Add(player.username,gameNoSeatPlayer);
			}
			if(Base.IOS_IPHONE) {
				noSeatPlayerPanelGridObject.GetComponent<UIGrid>().Reposition();
				noSeatPlayerPanelGridObject.GetComponent<UIDraggablePanel>().ResetPosition();
			}
		}
		
		//修正场外列表
		if(Base.IOS_IPAD || Base.PC)
			changeNonePlayerTableUpdate();
	}
	
	//参照Player结构体, 用户进入房间,解散房间,退出房间时调用
	public void removePlayer(Player player) {
		// Dispatches on pos: the seated path for 0 to 13, the standing path for -1.
		if(player == null) return;
		if(player.pos != -1) {
			removeSeatPlayer(player);
		} else {
			removeNoneSeatPlayer(player);
		}
	}
	
	//下面是在GameData收到整理过的数据不自己发起的调用
	//玩家入座/入位自己做了清庄操作要修改座位号等操作
	public void playerSitDown(int index) {
		// 0 (banker) hides the dealer instead of a button. For example, index 5 hides
		// emptySeatArray[4].
		if(index < 1) {
			dealerObject.SetActive(false);
			return;
		}
		((GameObject)emptySeatArray[index - 1]).SetActive(false);
	}
	
	//玩家站起,庄家站起自己清庄,座位号归零等操作
	public void playerStandUp(int index) {
		// Mirror of playerSitDown: 0 shows the dealer again, and n shows emptySeatArray[n-1].
		if(index < 1) {
			dealerObject.SetActive(true);
			return;
		}
		((GameObject)emptySeatArray[index - 1]).SetActive(true);
	}
	
	//玩家入座,站着的玩家有座位了
	public void handlePlayerSeatDown(Player gamePlayer) {
		// The standing widget is destroyed immediately and its table entry removed before
		// createPlayer. gamePlayer.pos must already hold the new seat, or it would be re-added as
		// standing.
		GameObject gameObject = (GameObject)playerNoneSeatedTable[gamePlayer.username];
		if(gameObject != null) {
			NGUITools.DestroyImmediate(gameObject);
		}
		playerNoneSeatedTable.Remove(gamePlayer.username);
		createPlayer(gamePlayer, true);
	}
	
	//玩家换座位/玩家自动坐庄
	public void seatPlayerChangeSeat(int fromPos, int toPos) {
		// The seated widget is found by its current position, not by username. After the loop,
		// gameSitDownPlayerInfo holds the matched widget's info because the loop breaks on a
		// match.
		GameObject gameObject = null;
		GameSitDownPlayerInfo gameSitDownPlayerInfo = null;
		foreach(DictionaryEntry de in playerSeatedTable) {
			gameSitDownPlayerInfo = ((GameObject)de.Value).GetComponent<GameSitDownPlayerInfo>();
			if(gameSitDownPlayerInfo.playerInfo.pos == fromPos) {
				gameObject = (GameObject)de.Value;
				break;
			}
		}
		//设置移动完后的状态
		gameObject.transform.localPosition = (Vector3)seatPosArray[toPos];
		playerSitDown(toPos);
		// Moving onto position 0 repeats the banker setup of createPlayer, but without clearing
		// round records.
		if(toPos == 0) {
			dealerObject.SetActive(false);
			gameSitDownPlayerInfo.isBanker = true;
			if(gameSitDownPlayerInfo.playerInfo.username.Equals(UserData.username)) {
				//修改、隐藏 设置庄家按钮
				this.gameObject.GetComponent<GameSceneManager>().changeBeBankerButtonStatus(false);
				this.gameObject.GetComponent<GameSceneManager>().isShowBeBankerButton(false);
				//FeedReuqest 看看自己什么时候ba 庄
				FeedRequest.seedFeed(FeedNO.FEED_BANKER,null,string.Empty);
			} else {
				this.gameObject.GetComponent<GameSceneManager>().beBankerButton.SetActive(true);
			}
		} else {
			gameSitDownPlayerInfo.isBanker = false;
		}
		// pos is updated before setGold and toNoramlaStatus, so they see the new seat.
		gameSitDownPlayerInfo.playerInfo.pos = toPos;
		gameSitDownPlayerInfo.setGold();
		gameSitDownPlayerInfo.toNoramlaStatus();
		
		//清除入座的位置
		if(fromPos - 1 < 0) {
			dealerObject.SetActive(true);
			GamePlayerData.GetInstance().bankerPlayer = null;
			return;
		}
		((GameObject)emptySeatArray[fromPos - 1]).SetActive(true);
	}
	
	//已入座玩家信息删除
	public void removeSeatPlayer(Player player) {
		// Standing players have no entry in playerSeatedTable, so nothing is done.
		if(player.pos == -1) {
			//此玩家非入座玩家
			return;
		}
		
		GameObject gameObject = null;
		// The widget is found by position but the table entry is removed by username, so the two
		// must agree.
		foreach(DictionaryEntry de in playerSeatedTable) {
			GameSitDownPlayerInfo gameSitDownPlayerInfo = ((GameObject)de.Value).GetComponent<GameSitDownPlayerInfo>();
			if(gameSitDownPlayerInfo.playerInfo.pos == player.pos) {
				gameObject = (GameObject)de.Value;
				break;
			}
		}
		playerSeatedTable.Remove(player.username);
		NGUITools.DestroyImmediate(gameObject);
		
		if(player.pos == 0) {
			//显示荷官信息
			dealerObject.SetActive(true);
		}
		// For the banker spot, the dealer shown above is all that needs restoring.
		if(player.pos - 1 < 0) return;
		((GameObject)emptySeatArray[player.pos - 1]).SetActive(true);
	}
	
	/// <summary>
	/// Turns the seated player at nPos into a standing one. It returns quietly when no seated
	/// widget has that position.
	/// </summary>
	public void seatPlayerStandUp(int nPos) {
		GameObject gameObject = null;
		foreach(DictionaryEntry de in playerSeatedTable) {
			GameSitDownPlayerInfo gameSitDownPlayerInfo = ((GameObject)de.Value).GetComponent<GameSitDownPlayerInfo>();
			if(gameSitDownPlayerInfo.playerInfo.pos == nPos) {
				gameObject = (GameObject)de.Value;
				break;
			}
		}
		if(gameObject == null) return;
		Player player = gameObject.GetComponent<GameSitDownPlayerInfo>().playerInfo;
		playerSeatedTable.Remove(player.username);
		NGUITools.DestroyImmediate(gameObject);
		// Setting pos to -1 first makes createPlayer take its standing branch. isNew true is
		// passed on.
		player.pos = -1;
		createPlayer(player, true);
		
		// A standing banker resets the banker score display, restores the dealer and clears
		// bankerPlayer. If it was the local player, their be-banker button is shown again.
		if(nPos == 0) {
			this.gameObject.GetComponent<GameRoundRecorder>().resetBankerScoreShow();
			//显示荷官信息
			dealerObject.SetActive(true);
			
			GamePlayerData.GetInstance().bankerPlayer = null;
			if(player.username == GamePlayerData.GetInstance().selfPlayer.username) {
				this.gameObject.GetComponent<GameSceneManager>().isShowBeBankerButton(true);
			}
		} else {
			((GameObject)emptySeatArray[nPos - 1]).SetActive(true);
		}
	}
	
	//未入座玩家信息删除
	public void removeNoneSeatPlayer(Player gamePlayer) {
		//****此方法只处理站着的玩家！****
		GameObject gameObject = (GameObject)playerNoneSeatedTable[gamePlayer.username];
		// Assumes a standing entry exists for this username.
		Player player = gameObject.GetComponent<GameNoneSeatPlayerInfo>().playerInfo;
		NGUITools.DestroyImmediate(gameObject);
		playerNoneSeatedTable.Remove(gamePlayer.username);
		// Unlike createPlayer, this relayouts the grid on every platform.
		noSeatPlayerPanelGridObject.GetComponent<UIGrid>().Reposition();
		noSeatPlayerPanelGridObject.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	//站着的玩家入座
	public void noSeatPlayerSeat(Player gamePlayer) {
		// createPlayer gets the Player held by the standing widget, so that object's pos decides
		// where the new widget goes.
		GameObject gameObject = (GameObject)playerNoneSeatedTable[gamePlayer.username];
		Player player = gameObject.GetComponent<GameNoneSeatPlayerInfo>().playerInfo;
		NGUITools.DestroyImmediate(gameObject);
		playerNoneSeatedTable.Remove(gamePlayer.username);
		createPlayer(player, true);
		noSeatPlayerPanelGridObject.GetComponent<UIGrid>().Reposition();
		noSeatPlayerPanelGridObject.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	//通过玩家username获得玩家埘位号
	public int getSeatIndex(string username) {
		// Returns the seat position, with 0 for the banker, or -1 when the username is not seated,
		// which matches the standing convention.
		foreach(DictionaryEntry de in playerSeatedTable) {
			GameSitDownPlayerInfo gameSitDownPlayerInfo = ((GameObject)de.Value).GetComponent<GameSitDownPlayerInfo>();
			if(gameSitDownPlayerInfo.playerInfo.username == username) {
				return gameSitDownPlayerInfo.playerInfo.pos;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// toname must be seated, because its pos indexes seatPosArray and its playerSeatedTable entry
	/// is dereferenced below.
	/// </summary>
	public void handleItemUse(string fromname, string toname, int itemIndex, long addGold, int addCharms) {
		GameObject tempGameObject = (GameObject)Instantiate(GameItemAnimationPerfab,new Vector3(0,0,0),Quaternion.identity);
		tempGameObject.transform.parent = tablePanel.transform;
		tempGameObject.transform.localScale = Vector3.one;
		//如果是房外玩家使用则另外处理
		if(GamePlayerData.GetInstance().getPlayer(fromname).pos == -1) {
			// A standing sender has no seat, so the animation starts from the fixed point (300,
			// -290).
			tempGameObject.transform.localPosition = new Vector3(300,-290,0);
			tempGameObject.GetComponent<GameItemAnimation>().startAnimation(itemIndex, new Vector3(300,-290,0), (Vector3)seatPosArray[GamePlayerData.GetInstance().getPlayer(toname).pos]);
		} else {
			tempGameObject.transform.localPosition = (Vector3)seatPosArray[GamePlayerData.GetInstance().getPlayer(fromname).pos];
			tempGameObject.GetComponent<GameItemAnimation>().startAnimation(itemIndex, (Vector3)seatPosArray[GamePlayerData.GetInstance().getPlayer(fromname).pos], (Vector3)seatPosArray[GamePlayerData.GetInstance().getPlayer(toname).pos]);
		}
		
		//修改Atlas有此需求时使用...
		tempGameObject.GetComponent<UISprite>().MakePixelPerfect();
		
		// The Player's charms and golds change first, so setGold below shows the new totals.
		GamePlayerData.GetInstance().getPlayer(toname).charms += addCharms;
		GamePlayerData.GetInstance().getPlayer(toname).golds += addGold;
        
        if(((GameObject)playerSeatedTable[toname]).GetComponent<GameSitDownPlayerInfo>() != null)
        {
		    ((GameObject)playerSeatedTable[toname]).GetComponent<GameSitDownPlayerInfo>().setGold();
		    ((GameObject)playerSeatedTable[toname]).GetComponent<GameSitDownPlayerInfo>().showGoldChange(addGold);
        }
	}
	
	/// <summary>
	/// Clears the win/lose borders drawn by handlePlayerSeatData on every seated widget.
	/// </summary>
	public void hideAllBorders() {
		foreach(DictionaryEntry de in playerSeatedTable) {
			((GameObject)de.Value).GetComponent<GameSitDownPlayerInfo>().hideBorder();
		}
	}
	
	public void changeNonePlayerTable(bool inIsDetail) {
		isDetail = inIsDetail;
		// The relayout is deferred through FrameDelayCall instead of running immediately.
		FrameDelayCall.Add(changeNonePlayerTableUpdate, 2, this, true, false);
	}
	
	/// <summary>
	/// Expanded mode wraps six per line, uses a taller clip (173.54 vs 75.54), drags vertically and
	/// sits higher. Compact mode sets maxPerLine 0 (no wrap in NGUI) and drags horizontally.
	/// </summary>
	public void changeNonePlayerTableUpdate() {
		UIGrid uiGrid = noSeatPlayerPanelGridObject.GetComponent<UIGrid>();
		UIPanel uiPanel = noSeatPlayerPanelGridObject.GetComponent<UIPanel>();
		if(isDetail) {
			uiGrid.maxPerLine = 6 ;
			uiGrid.Reposition();
			uiPanel.clipRange = new Vector4(153.55f,0,379.72f,173.54f); 
			noSeatPlayerPanelGridObject.GetComponent<UIDraggablePanel>().scale = new Vector3(0, 1, 0);
			noSeatPlayerPanelGridObject.GetComponent<UIDraggablePanel>().ResetPosition();
			noSeatPlayerPanelGridObject.transform.localPosition = new Vector3(-462.967f, -224.6161f, -1);
		}else{
			uiGrid.maxPerLine = 0 ;
			uiGrid.Reposition();
			uiPanel.clipRange = new Vector4(153.55f,0,379.72f,75.54f); 
			noSeatPlayerPanelGridObject.GetComponent<UIDraggablePanel>().scale = new Vector3(1, 0, 0);
			noSeatPlayerPanelGridObject.GetComponent<UIDraggablePanel>().ResetPosition();
			noSeatPlayerPanelGridObject.transform.localPosition = new Vector3(-462.967f, -332.3018f, -1);
		}
	}
	
	//此方法必须在11+12 都调用之后调用
	public void handlePlayerSeatData(ArrayList coinsChangeJd, ArrayList xDoubleJd) {
		// Skips the banker (pos 0). For each seat, the multiplier is the largest value in
		// xDoubleJd[pos] and the gold is the sum of coinsChangeJd[pos]. For example, [2,5,3] and
		// [100,-40] give a win border with 5 and 60. A total of zero draws no border. Both lists
		// must have an entry for every seated position.
		foreach(DictionaryEntry de in playerSeatedTable) {
			GameSitDownPlayerInfo gameSitDownPlayerInfo = ((GameObject)de.Value).GetComponent<GameSitDownPlayerInfo>();
			if(gameSitDownPlayerInfo.playerInfo.pos > 0) {
				//获得倍数
				int tempBeiShu = 0;
				ArrayList tempArrayList = xDoubleJd[gameSitDownPlayerInfo.playerInfo.pos] as ArrayList;
				for(int i = 0; i < tempArrayList.Count; i++) {
					// The comparison is done on long values, but the stored value is parsed as
					// int.
					if(tempBeiShu < long.Parse(tempArrayList[i].ToString())) {
						tempBeiShu = int.Parse(tempArrayList[i].ToString());
					}
				}
				//获得金币数总和
				long tempGoldCount = 0;
				tempArrayList = coinsChangeJd[gameSitDownPlayerInfo.playerInfo.pos] as ArrayList;
				
				for(int i = 0;i < tempArrayList.Count; i++) {
					tempGoldCount += long.Parse(tempArrayList[i].ToString());
				}
				
				//交给用户信息面板来进行更新显示, 计算与JD10.cs通知不同
				if(tempGoldCount > 0){
					//显示放牌结果
					//显示赢边界
					gameSitDownPlayerInfo.showBorder(true, tempBeiShu, tempGoldCount);
				}else if(tempGoldCount < 0){
					//显示放牌结果
					//显示输边界
					gameSitDownPlayerInfo.showBorder(false, tempBeiShu, tempGoldCount);
				}
				
			}
		}
	}
	
	//群体道具攻击...
	public void handleMassItem(string fromName, ArrayList toList, int itemIndex, long addGold, int addCharms) {
		
		// Each target gets its own animation object. When the sender or the target is standing,
		// the object is dropped and that target's gold and charms stay unchanged.
		foreach(string toName in toList) {
			GameObject tempGameObject = (GameObject)Instantiate(GameItemAnimationPerfab,new Vector3(0,0,0),Quaternion.identity);
			tempGameObject.transform.parent = tablePanel.transform;
			tempGameObject.transform.localScale = Vector3.one;
			if(GamePlayerData.GetInstance().getPlayer(fromName).pos != -1) {
				tempGameObject.transform.localPosition = (Vector3)seatPosArray[GamePlayerData.GetInstance().getPlayer(fromName).pos];
			}
			//修改Atlas有此需求时使用...
			tempGameObject.GetComponent<UISprite>().MakePixelPerfect();
			//如果是房外玩家使用则另外处理
			if(GamePlayerData.GetInstance().getPlayer(fromName).pos == -1 || GamePlayerData.GetInstance().getPlayer(toName).pos == -1) {
				// The object is removed and the loop goes on with the later names in toList.
				Destroy(tempGameObject);
				continue;
			} else {
				tempGameObject.GetComponent<GameItemAnimation>().startAnimation(itemIndex, (Vector3)seatPosArray[GamePlayerData.GetInstance().getPlayer(fromName).pos], (Vector3)seatPosArray[GamePlayerData.GetInstance().getPlayer(toName).pos]);
			}
			
			// Reached only when both players are seated, so the playerSeatedTable lookup below
			// finds a widget for a seated target.
			GamePlayerData.GetInstance().getPlayer(toName).charms += addCharms;
			GamePlayerData.GetInstance().getPlayer(toName).golds += addGold;
			((GameObject)playerSeatedTable[toName]).GetComponent<GameSitDownPlayerInfo>().setGold();
			((GameObject)playerSeatedTable[toName]).GetComponent<GameSitDownPlayerInfo>().showGoldChange(addGold);
		}
	}
}
