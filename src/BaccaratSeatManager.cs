/*
 * Keeps the baccarat table's on-screen seating in step with server events. Seat 0 is the banker's
 * place, shown by dealerObject. Seats 1 to 14 get sit-down buttons, and players without a seat are
 * listed as cells under noSeatGrid. Start must run first, because it fills the button list that
 * every seat-index lookup uses and fetches the socket handler that sends seat requests. Seated and
 * unseated players are kept by username in two tables. Moving a player between them destroys the
 * old object and calls createPlayer, which picks its branch from pos, where -1 means unseated.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;
using GardeVio.Social;

public class BaccaratSeatManager : MonoBehaviour {

	public GameObject dealerObject;
	public GameObject partObject;
	public GameObject deskPanel;
	public GameObject chipPanel;
	public GameObject noSeatGrid;

	private SocketHandler socketHandler;
	
	/// <summary>
	/// Sit-down buttons for seats 1 to 14, so seat n is at element n-1. A button is hidden while
	/// its seat is taken.
	/// </summary>
	ArrayList emptySeatArray = new ArrayList();
	ArrayList seatPosArray = new ArrayList();
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is null outside this component's lifetime.
	/// </summary>
	public static BaccaratSeatManager onlyOne = null;
	/// <summary>
	/// Maps a username to its seated player object. Lookups by seat position scan every value.
	/// </summary>
	Hashtable playerSeatedTable = new Hashtable();
	/// <summary>
	/// Maps a username to its cell in the no-seat list under noSeatGrid.
	/// </summary>
	Hashtable playerNoneSeatedTable = new Hashtable();
	
	/// <summary>
	/// Only randomChooseSeatIndex clears this, and only when no candidate seat is free.
	/// </summary>
	public bool isFirstTimeChooseSeat = true;
	
	// Use this for initialization
	void Start () 
	{
		onlyOne = this;
		socketHandler = ByteSocketHanler.onlyone.GetComponent<SocketHandler>();

		// Builds one button per seat, with i from 1 to 14. The prefab depends on the platform
		// flags.
		for(int i=1;i<15;i++)
		{
			GameObject obj = null;
			if (Base.IOS_IPAD || Base.PC) {
				obj = (GameObject)Instantiate(Resources.Load("BaccaratSitDownButton", typeof(GameObject)));
			}
			else if(Base.IOS_IPHONE){
				obj = (GameObject)Instantiate(Resources.Load("BaccaratIPHONESitDownButton", typeof(GameObject)));
			}
			obj.GetComponent<GameSitDownButton>().index = i;
			BGTools.FindChild(obj,"Background").GetComponent<UISprite>().depth = 500;
			obj.transform.parent = chipPanel.transform;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = BaccaratGameConfigs.getSeatPos(i);
			// Appending in order gives the n-1 indexing that playerSitDown and playerStandUp rely
			// on.
			emptySeatArray.Add(obj);
		}
	}

	/// <summary>
	/// Destroys the buttons created in Start and drops the static reference.
	/// </summary>
	void OnDestroy() {
		onlyOne = null;
		
		foreach(GameObject go in emptySeatArray) { 
			Destroy(go);
		}
	}
	
	public void empytSitDownButtonClicked(int index)
	{
		if (socketHandler) {
			// When the banker button is showing, a stand-up request goes out before the seat
			// request.
			if(GameBeBankerButton.onlyOne && GameBeBankerButton.onlyOne.isShow){
				socketHandler.sendStandUp();
			}
			socketHandler.sendSeat(index);
		}
	}

	/// <summary>
	/// isNew only decides whether a seated player's appear effect plays.
	/// </summary>
	public void createPlayer(GardeVio.PelteNo.Player player, bool isNew)
	{
		if(player.pos != -1)
		{
			// A username that is already seated is ignored, so a repeated event does not stack two
			// objects on one seat.
			if(playerSeatedTable[player.username] != null)
			{
				return;
			}
			GameObject obj  = null;
			if (Base.IOS_IPAD || Base.PC) {
				obj  = (GameObject)Instantiate(Resources.Load("BaccaratSeatPlayer",typeof(GameObject)));
			}
			else if(Base.IOS_IPHONE){
				obj  = (GameObject)Instantiate(Resources.Load("BaccaratIPHONESeatPlayer",typeof(GameObject)));
			}

			obj.transform.parent = chipPanel.transform;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = BaccaratGameConfigs.getSeatPos(player.pos);
			
			// Hides the empty button under the new player, or dealerObject for seat 0.
			playerSitDown(player.pos);
			
			BaccaratSeatPlayerInfo spinfo = obj.GetComponent<BaccaratSeatPlayerInfo>();
			
			// Seat 0 is the banker. The shared player data records that player, and a banker feed
			// is sent when it is the local user.
			if(player.pos == 0)
			{
				BaccaratPlayerData.GetInstance().bankerPlayer = player;
				spinfo.isBanker = true;
				
				if(player.username.Equals(UserData.username))
				{
					FeedRequest.seedFeed(FeedNO.FEED_BANKER,null,string.Empty);
				}
			}
			
			spinfo.playerInfo = player;
			spinfo.updateGold();
			
			
			player.playerGameObject = obj;
			if (isNew) {
				spinfo.showEffect();
			}
			playerSeatedTable.Add(player.username,obj);
			// On iPad and PC the draggable panel is on the grid's parent; otherwise it is on the
			// grid itself.
			if (Base.IOS_IPAD || Base.PC) {
				noSeatGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
			}
			else {
				noSeatGrid.GetComponent<UIDraggablePanel>().ResetPosition();
			}

		}
		else
		{
			GameObject obj;
			if (Base.IOS_IPAD || Base.PC) {
				obj  = (GameObject)Instantiate(Resources.Load("BaccaratNoSeatPlayer",typeof(GameObject)));
			}else{
				obj  = (GameObject)Instantiate(Resources.Load("BaccaratIPHONENoSeatCell",typeof(GameObject)));
			}
			BaccaratNoSeatPlayerInfo noSeatInfo = obj.GetComponent<BaccaratNoSeatPlayerInfo>();
			obj.transform.parent = noSeatGrid.transform;
			obj.transform.localPosition = new Vector3(0,0,0);
			obj.transform.localScale = new Vector3(1,1,1);
			noSeatInfo.playerInfo = player;
			noSeatInfo.updateDataShow();
			
			player.playerGameObject = obj;
			
			if(!playerNoneSeatedTable.ContainsKey(player.username)){
				playerNoneSeatedTable.Add(player.username,obj);
			}
			
			// Lays the new cell out with the rest of the list.
			this.noSeatGrid.GetComponent<UIGrid>().Reposition();
			
			
			if (Base.IOS_IPAD || Base.PC) {
				noSeatGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
			}
			else {
				noSeatGrid.GetComponent<UIDraggablePanel>().ResetPosition();
			}
		}
	}
	
	/// <summary>
	/// Picks seated or unseated removal from pos, so pos must still hold the player's current place
	/// when this is called.
	/// </summary>
	public void removePlayer(GardeVio.PelteNo.Player player)
	{
		if(player.pos != -1)
		{
			removeSeatPlayer(player);
		}
		else
		{
			removeNoneSeatPlayer(player);
		}
		
		noSeatGrid.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Any index below 1 is treated as the banker seat.
	/// </summary>
	public void playerSitDown(int index)
	{
		if(index<1)
		{
			dealerObject.SetActive(false);
		}else
		{
			GameObject seatObj = (GameObject)emptySeatArray[index-1];
			seatObj.SetActive(false);
		}
	}
	
	public void playerStandUp(int index)
	{
		if(index<1)
		{
			dealerObject.SetActive(true);
		}else
		{
			GameObject seatObj = (GameObject)emptySeatArray[index-1];
			seatObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// gamePlayer.pos must already hold the new seat, because createPlayer places the object by
	/// pos.
	/// </summary>
	public void handlePlayerSeatDown(Player gamePlayer)
	{
		GameObject go = (GameObject)this.playerNoneSeatedTable[gamePlayer.username];
		if(go!=null)
		{
			NGUITools.DestroyImmediate(go);
		}
		
		this.playerNoneSeatedTable.Remove(gamePlayer.username);
		createPlayer(gamePlayer,true);
	}
	
	/// <summary>
	/// Finds the seated object by its old position, moves it, then frees the old spot. Example:
	/// moving from 3 to 0 hides dealerObject, marks the player as banker, and shows
	/// emptySeatArray[2] again. When fromPos is 0, the banker record is cleared and dealerObject is
	/// shown instead of a button.
	/// </summary>
	public void seatPlayerChangeSeat(int fromPos,int toPos)
	{
		GameObject go = null;
		BaccaratSeatPlayerInfo seatInfo = null;
		foreach(DictionaryEntry entry in this.playerSeatedTable)
		{
			seatInfo = ((GameObject)entry.Value).GetComponent<BaccaratSeatPlayerInfo>();
			if(seatInfo.playerInfo.pos == fromPos)
			{
				go = (GameObject)entry.Value;
				break;
			}
		}
		
		go.transform.localPosition = BaccaratGameConfigs.getSeatPos(toPos);
		playerSitDown(toPos);
		
		if(toPos == 0)
		{
			dealerObject.SetActive(false);
			seatInfo.isBanker = true;
			if(seatInfo.playerInfo.username.Equals(UserData.username))
			{
				FeedRequest.seedFeed(FeedNO.FEED_BANKER,null,string.Empty);
			}
		}
		else
		{
			seatInfo.isBanker = false;
		}
		
		// pos changes only after the move, so the search above still matched the old seat.
		seatInfo.playerInfo.pos = toPos;
		seatInfo.updateGold();
		seatInfo.toNormal();
		if(fromPos-1 < 0) {
			dealerObject.SetActive(true);
			BaccaratPlayerData.GetInstance().bankerPlayer = null;
			return;
		}
		GameObject seatObj = (GameObject)emptySeatArray[fromPos-1];
		seatObj.SetActive(true);
	}
	
	/// <summary>
	/// Finds the object by seat position but removes the table entry by username, so both must
	/// refer to the same player for the table and the scene to stay in step.
	/// </summary>
	public void removeSeatPlayer(GardeVio.PelteNo.Player player)
	{
		if(player.pos == -1) {
			return;
		}
		GameObject go = null;
		foreach(DictionaryEntry entry in this.playerSeatedTable)
		{
			BaccaratSeatPlayerInfo seatInfo = ((GameObject)entry.Value).GetComponent<BaccaratSeatPlayerInfo>();
			if(seatInfo.playerInfo.pos == player.pos)
			{
				go = (GameObject)entry.Value;
				break;
			}
		}
		
		this.playerSeatedTable.Remove(player.username);
		NGUITools.DestroyImmediate(go);
		
		if(player.pos == 0)
		{
			dealerObject.SetActive(true);
		}

		// Seat 0 has no button, so this returns before indexing emptySeatArray.
		if(player.pos-1 < 0) {
			return;
		}
		GameObject seatObj = (GameObject)emptySeatArray[player.pos-1];
		
		seatObj.SetActive(true);
	}
	
	public void seatPlayerStandUp(int nPos)
	{
		GameObject go = null;
		foreach(DictionaryEntry entry in this.playerSeatedTable)
		{
			BaccaratSeatPlayerInfo seatInfo = ((GameObject)entry.Value).GetComponent<BaccaratSeatPlayerInfo>();
			if(seatInfo.playerInfo.pos == nPos)
			{
				go = (GameObject)entry.Value;
				break;
			}
		}
		
		// No player at nPos means there is nothing to stand up.
		if(go == null)
		{
			return;
		}
		
		Player gameplayer = go.GetComponent<BaccaratSeatPlayerInfo>().playerInfo;
		this.playerSeatedTable.Remove(gameplayer.username);
		NGUITools.DestroyImmediate(go);
		// pos is set to -1 before createPlayer, so the player is rebuilt as a no-seat cell.
		gameplayer.pos = -1;
		createPlayer(gameplayer,true);
		
		if(nPos == 0)
		{
			dealerObject.SetActive(true);
			BaccaratPlayerData.GetInstance().bankerPlayer = null;
		}
		else
		{
			GameObject noneseetGo = (GameObject)this.emptySeatArray[nPos-1];
			noneseetGo.SetActive(true);
		}
	}
	
	public void removeNoneSeatPlayer(GardeVio.PelteNo.Player gamePlayer)
	{
		GameObject go = (GameObject)this.playerNoneSeatedTable[gamePlayer.username];
		NGUITools.DestroyImmediate(go);
		
		this.playerNoneSeatedTable.Remove(gamePlayer.username);
		this.noSeatGrid.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Rebuilds from the Player stored on the cell, not from the argument, so the cell's player
	/// must already carry the new pos.
	/// </summary>
	public void noSeatPlayerSeat(GardeVio.PelteNo.Player gamePlayer)
	{
		GameObject go = (GameObject)this.playerNoneSeatedTable[gamePlayer.username];
		Player changePlayer = go.GetComponent<BaccaratNoSeatPlayerInfo>().playerInfo;
		NGUITools.DestroyImmediate(go);
		
		this.playerNoneSeatedTable.Remove(gamePlayer.username);
		createPlayer(changePlayer,true);
		
		this.noSeatGrid.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Linear scan that returns -1 when the user is not seated, the same value pos uses for
	/// unseated players.
	/// </summary>
	public int getSeatIndex(string username)
	{
		foreach(DictionaryEntry entry in this.playerSeatedTable)
		{
			BaccaratSeatPlayerInfo seatInfo = ((GameObject)entry.Value).GetComponent<BaccaratSeatPlayerInfo>();
			
			if(seatInfo.playerInfo.username == username)
			{
				return seatInfo.playerInfo.pos;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Plays an item animation from the sender's seat position to the receiver's. It then adds the
	/// gold and charm gains to the receiver's shared data, and refreshes the shown gold only if the
	/// receiver is seated.
	/// </summary>
	public void handleItemUse(string fromname,string toname,int itemIndex,long addGold,int addCharms)
	{
		GameObject itemAnimationObject = (GameObject)Instantiate(Resources.Load("GameItemAnimation",typeof(GameObject)));
		itemAnimationObject.transform.parent = this.chipPanel.transform;
		itemAnimationObject.transform.localPosition = BaccaratGameConfigs.getSeatPos(BaccaratPlayerData.GetInstance().getPlayer(fromname).pos);
		itemAnimationObject.GetComponent<UISprite>().MakePixelPerfect();
		itemAnimationObject.GetComponent<GameItemAnimation>().startAnimation(itemIndex,BaccaratGameConfigs.getSeatPos(BaccaratPlayerData.GetInstance().getPlayer(fromname).pos),BaccaratGameConfigs.getSeatPos(BaccaratPlayerData.GetInstance().getPlayer(toname).pos));
		BaccaratPlayerData.GetInstance().getPlayer(toname).charms += addCharms;
		BaccaratPlayerData.GetInstance().getPlayer(toname).golds += addGold;
		
		if(playerSeatedTable.ContainsKey(toname))
		{
			GameObject go = playerSeatedTable[toname] as GameObject;
			if(go!=null && (go.GetComponent<BaccaratSeatPlayerInfo>() != null))
			{
				go.GetComponent<BaccaratSeatPlayerInfo>().updateGold();
			}
		}
	}

	public void hideAllBorders() {
		
		foreach(DictionaryEntry entry in this.playerSeatedTable)
		{
			GameObject go = (GameObject)entry.Value;
			BaccaratSeatPlayerInfo info = go.GetComponent<BaccaratSeatPlayerInfo>();
			info.hideBorder();
		}
	}

	//显示所有玩家的金币边框变化
	public void handlePlayerSeatData(ArrayList coinsChangeJd)
	{
		foreach(DictionaryEntry entry in this.playerSeatedTable)
		{
			GameObject go = (GameObject)entry.Value;
			BaccaratSeatPlayerInfo info = go.GetComponent<BaccaratSeatPlayerInfo>();
			
			if(info.playerInfo.pos <= 0)
			{
				continue;
			}
			
			long currPlayerEarning = 0;
			
			ArrayList singlePosBetList = coinsChangeJd[info.playerInfo.pos] as ArrayList;
			//实际收入
			for(int j = 0;j<singlePosBetList.Count;j++)
			{
				// Each entry is parsed from its text, so any entry whose text is an integer is
				// accepted.
				currPlayerEarning += long.Parse(singlePosBetList[j].ToString());
			}
			
			if(currPlayerEarning > 0)
			{
				info.showBorder(true,currPlayerEarning);
			}
			else if(currPlayerEarning < 0)
			{
				info.showBorder(false,currPlayerEarning);
			}
		}
	}

	public void handleMassItem(string fromName,ArrayList toList,int itemIndex,long addGold,int addCharms)
	{
		if(toList == null || toList.Count == 0) return;

		foreach(string toItem in toList)
		{
			GameObject itemAnimationObject = (GameObject)Instantiate(Resources.Load("GameItemAnimation",typeof(GameObject)));
			itemAnimationObject.transform.parent = this.chipPanel.transform;
			itemAnimationObject.transform.localPosition = BaccaratGameConfigs.getSeatPos(BaccaratPlayerData.GetInstance().getPlayer(fromName).pos);
			itemAnimationObject.GetComponent<UISprite>().MakePixelPerfect();
			itemAnimationObject.GetComponent<GameItemAnimation>().startAnimation(itemIndex,BaccaratGameConfigs.getSeatPos(BaccaratPlayerData.GetInstance().getPlayer(fromName).pos),BaccaratGameConfigs.getSeatPos(BaccaratPlayerData.GetInstance().getPlayer(toItem).pos));
			BaccaratPlayerData.GetInstance().getPlayer(toItem).charms += addCharms;
			BaccaratPlayerData.GetInstance().getPlayer(toItem).golds += addGold;
			
			// Indexing a Hashtable with a missing key returns null, so unseated receivers get no
			// gold refresh.
			GameObject go = (GameObject)playerSeatedTable[toItem];
			if(go != null)
			{
				go.GetComponent<BaccaratSeatPlayerInfo>().updateGold();
			}
		}
	}
	
	/// <summary>
	/// Does nothing if the local player already has a numbered seat or is the banker. Otherwise it
	/// starts from seats 1 to 13 and removes every position already taken in playerTable. Because
	/// Hashtable.Remove ignores absent keys, positions 0 or 14 simply match nothing.
	/// </summary>
	public void randomChooseSeatIndex()
	{
		if(HallInfo.instance.player.pos > 0) return;
		if(BaccaratPlayerData.GetInstance().bankerPlayer!=null && BaccaratPlayerData.GetInstance().bankerPlayer.username.Equals(HallInfo.instance.player.username)) return;
		
		Hashtable table = new Hashtable();
		for(int i = 1;i<14;i++)
		{
			table.Add(i.ToString(),i);
		}
		
		foreach(DictionaryEntry entry in BaccaratPlayerData.GetInstance().playerTable)
		{
			if(((Player)entry.Value).pos!=-1)
			{
				table.Remove(((Player)entry.Value).pos.ToString());
			}
		}
		
		// When every candidate is taken, no request is sent and isFirstTimeChooseSeat becomes
		// false.
		if(table.Count==0)
		{
			isFirstTimeChooseSeat = false;
			print("DDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDD");
			return;
		}else{
		ArrayList list = new ArrayList();
		list.AddRange(table.Keys);
		// The keys are strings, so the chosen key is looked up again to get the int seat number
		// sent in the request.
		int random = new System.Random().Next(0,list.Count);
		empytSitDownButtonClicked((int)table[list[random]]);
		print("AAAAAAAAAAAAAAAAAAAAAAAAAAA\t");
	}
	}
}
