/*
 * Keeps the table's banker waiting list and reacts to server messages about bankers and partial
 * bankers. Each handler decodes a JSON string with MiniJSON and branches on a result code.
 * Banker-list messages add or remove BankerCell objects under the grid, while partial-banker
 * messages update the GameBePartBtn singleton and show localized notices, as a message box on
 * iPad/PC and a board on iPhone. A cell's name, "BankerCell" plus username, is what detects
 * duplicates, finds cells for removal and yields the username in updateLevel.
 */
using UnityEngine;
using System;
using System.Collections;
using GardeVio.PelteNo;
using System.Collections.Generic;

public class BaccaratBankerManager : MonoBehaviour {
	public GameObject bankerListGridObject;
	
	public GameObject beBankerButton;

	public GameObject CancelBanker ;
	
	public GameObject deskPanel;
	
	private UIGrid bankerListGrid;	
	
	/// <summary>
	/// Instantiated cells in order of arrival, kept in step with the grid's children by the add and
	/// remove methods.
	/// </summary>
	private ArrayList bankerList = new ArrayList();
	
	/// <summary>
	/// Values follow declaration order (0, 1, 2) and are matched against the server's result field.
	/// </summary>
	public enum BankerStatus {
		INTO_LIST_SUCCESSED,
		INTO_LIST_FAIL,
		OUT_FROM_LIST
	}
	
	// Use this for initialization
	void Start () {
		CancelBanker.SetActive(false);
		bankerListGrid = bankerListGridObject.GetComponent<UIGrid>();
	}

	public void handleBankerInfoList(string bankerInfo) {
	
		Hashtable obj = MiniJSON.jsonDecode(bankerInfo) as Hashtable;
		int result = Convert.ToInt32(obj["result"]);
		
		switch(result) {
			case (int)BankerStatus.INTO_LIST_SUCCESSED:
				addBankerToList(bankerInfo);
			break;		
			case (int)BankerStatus.INTO_LIST_FAIL:
				if(Base.IOS_IPAD || Base.PC) {
					GameMessageBoxBuilder.show(deskPanel , LangPack.getLang("beBankerFail" ,string.Empty));
				}else if(Base.IOS_IPHONE) {
					GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beBankerFail",string.Empty));
				}				
			break;
			case (int)BankerStatus.OUT_FROM_LIST:
				// Passes isBanker false, so if this is the local user the be-banker button returns
				// to its not-listed state.
				removeBankerFromList(obj["username"].ToString(), false);
			break;
		}
	}
	
	public void handleBePartBanker(string partBanker)
	{
		
		Hashtable obj = MiniJSON.jsonDecode (partBanker) as Hashtable;
		int result = Convert.ToInt32 (obj ["nresult"]);
		switch (result) {
		case (int)GameRuleMsgBuilder.FollowedBankerMessageEnum.SUCCESS:
			int uid = Convert.ToInt32(obj["uid"]);
			// uid is the contributor and golds their amount, added to the partial-banker list with
			// the flag true.
			long banderGold = long.Parse(obj["golds"].ToString());
			
			GameBePartBtn.onlyOne.AddPartBander(uid,banderGold,true);
			
			
			long left = long.Parse(obj["left"].ToString());
			// left is the remaining room for contributions; zero or less closes the contribution
			// panel, sets Statue to 2 and announces success.
			if(left<=0){
				
				if(PartBanderMessage.panel != null)
				{
					DestroyImmediate(PartBanderMessage.panel);
				}
				GameBePartBtn.onlyOne.Statue = 2;
				GameMessageBoxBuilder.show(deskPanel, Localization.instance.Get ("part_msg_part_success"));
			}else{
				// Otherwise the contributor gets a confirmation and other players a BEPART notice
				// with nickname, amount and remainder, e.g. golds 5000 and left 20000, both
				// formatted by formatAddDou.
				if(uid == HallInfo.instance.player.uid)
				{
					if (Base.IOS_IPAD || Base.PC) {
						GameMessageBoxBuilder.show (deskPanel, Localization.instance.Get ("part_msg_chuzi_success"));
					} else if (Base.IOS_IPHONE) {
						GameIPHONEMessageShowBoard.showBoard (Localization.instance.Get ("part_msg_chuzi_success"));
					}
				}else{
					string nickname = WWW.UnEscapeURL(obj["nn"].ToString());		
					long total = long.Parse(obj["total"].ToString());
					PartBanderMessage.Show(PartBanderMessage.TYPE.BEPART, string.Format(Localization.instance.Get("part_msg_topart"),nickname,NumberUtil.formatAddDou(banderGold.ToString()),NumberUtil.formatAddDou(left.ToString())));
				}
			}
			break;
		// A full list reuses the beBankerFail text; any other code shows bePartFail.
		case (int)GameRuleMsgBuilder.FollowedBankerMessageEnum.FULL:
			if(Base.IOS_IPAD || Base.PC) {
				GameMessageBoxBuilder.show(deskPanel , LangPack.getLang("beBankerFail" ,string.Empty));
			}else if(Base.IOS_IPHONE) {
				GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("beBankerFail",string.Empty));
			}				
			
			break;
		default:
			if(Base.IOS_IPAD || Base.PC) {
				GameMessageBoxBuilder.show(deskPanel , LangPack.getLang("bePartFail" ,string.Empty));
			}else if(Base.IOS_IPHONE) {
				GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("bePartFail",string.Empty));
			}
			break;
		}
	}
	
	public void handleUnPart(string unPartStr)
	{
				
		Hashtable obj = MiniJSON.jsonDecode (unPartStr) as Hashtable;
		int result = Convert.ToInt32 (obj ["nresult"]);
		switch (result) {
		case (int)GameRuleMsgBuilder.FollowedBankerMessageEnum.SUCCESS:
			int uid = Convert.ToInt32(obj["uid"]);
			// Every successful withdrawal removes the uid; only the withdrawing user also gets
			// Statue reset to 0 and a message.
			GameBePartBtn.onlyOne.RemovePartBander(uid);
			if(uid == HallInfo.instance.player.uid)
			{
				GameBePartBtn.onlyOne.Statue = 0;
				
				 if (Base.IOS_IPAD || Base.PC) {
					GameMessageBoxBuilder.show (deskPanel, Localization.instance.Get ("part_msg_chezi_success"));
				} else if (Base.IOS_IPHONE) {
					GameIPHONEMessageShowBoard.showBoard (Localization.instance.Get ("part_msg_chezi_success"));
				}
			}
			break;			
		default:
			if(Base.IOS_IPAD || Base.PC) {
				GameMessageBoxBuilder.show(deskPanel , LangPack.getLang("unPartFail" ,string.Empty));
			}else if(Base.IOS_IPHONE) {
				GameIPHONEMessageShowBoard.showBoard(LangPack.getLang("unPartFail",string.Empty));
			}
			break;
		}
	}
	
	public void handlePartList(string listStr)
	{
		if (GameBePartBtn.onlyOne == null)
			return;
		
		// Cleared before parsing, so a non-zero nresult, a num of 0 or a missing list leaves the
		// list empty.
		GameBePartBtn.onlyOne.ClearPartBanderList ();
		Hashtable obj = MiniJSON.jsonDecode (listStr) as Hashtable;
		int result = Convert.ToInt32 (obj ["nresult"]);
		if(result==0){
			int num = Convert.ToInt32(obj["num"]);
			if(num>0){
				ArrayList booksList = obj["list"] as ArrayList;
				
				if (null == booksList) {
					return;
				}
				foreach (Hashtable book in booksList) {
					// Entries lacking uid or golds are skipped; the rest are added with the flag
					// false.
					if (null != book && book.Contains ("uid") && book.Contains ("golds")) {
						GameBePartBtn.onlyOne.AddPartBander (Convert.ToInt32 (book ["uid"]), long.Parse(book ["golds"].ToString ()), false);
					}
				}
			}
		}
	}
	
	
	public void addBankerToList(string bankerInfo) {
		
		Hashtable obj = MiniJSON.jsonDecode(bankerInfo) as Hashtable;
		
		string username = obj["username"].ToString();
		
		// A username already present is ignored, so a repeated message creates no second cell.
		if(checkIsInList(username)) {
			return;
		}
		
		if(username.Equals(UserData.username)) {
			changeBeBankerButtonStatus(true);
		}
		
		//add to banker list
		
		GameObject obje = (GameObject)GameObject.Instantiate(Resources.Load("BaccaratBankerCell" ,typeof(GameObject)));
		
		obje.transform.parent = bankerListGridObject.transform;
		obje.transform.localScale = new Vector3(1, 1, 1);
		// The prefab's own UIPanel is destroyed once the cell sits under the grid.
		Destroy(obje.GetComponent<UIPanel>());
		bankerList.Add(obje);
		
		string coins = obj["nCoins"].ToString();
		string nickname = obj["nickname"].ToString();
		int level = Convert.ToInt32(obj["nLevel"]);
		obje.name = "BankerCell" + username;
		obje.GetComponent<BaccaratBankerCell>().handleShowData(nickname , coins , username, level);
		// repositionNow has the UIGrid lay out its children again; updateShow then puts every cell
		// at z = -1.
		bankerListGrid.repositionNow = true;
		
		updateShow();
	}
	
	public void changeBeBankerButtonStatus(bool isBanker) {
		
		beBankerButton.GetComponent<GameBeBankerButton>().isBanker = isBanker;
	}
	
	public void isShowBeBankerButton(bool isShow) {
		
		beBankerButton.GetComponent<GameBeBankerButton>().isShow = isShow;
	}
	
	
	
	/// <summary>
	/// Same steps for initial list data, except the local position is reset and the level is fixed
	/// at 1, since no level field is read.
	/// </summary>
	public void addBankerToList(Hashtable jsonData) {
		
		string username = jsonData["username"].ToString();
		if(checkIsInList(username)) {
			return;
		}
		
		if(username.Equals(UserData.username)) {
			changeBeBankerButtonStatus(true);
		}
		//add to banker list
		GameObject draw_card_rule_pan = (GameObject)GameObject.Instantiate(Resources.Load("BaccaratBankerCell" ,typeof(GameObject)));
		
		draw_card_rule_pan.transform.parent = bankerListGridObject.transform;
		draw_card_rule_pan.transform.localScale = new Vector3(1, 1, 1);
		draw_card_rule_pan.transform.localPosition = new Vector3(0, 0, 0);
		Destroy(draw_card_rule_pan.GetComponent<UIPanel>());
		bankerList.Add(draw_card_rule_pan);
		
		string coins =  jsonData["nCoins"].ToString();
		string nickname = jsonData["nickname"].ToString();
		draw_card_rule_pan.name = "BankerCell" + username;
		draw_card_rule_pan.GetComponent<BaccaratBankerCell>().handleShowData(nickname , coins , username , 1);
		bankerListGrid.repositionNow = true;
		
		updateShow();
	}
	
	public bool checkIsInList(string username) {
		
		foreach(GameObject cell in bankerList) {
			if(cell.name.Equals("BankerCell" + username)) {
				return true;				
			}
		}
		return false;
	}
	
	public void removeBankerFromList(string username , bool isBanker) {

		// A listed non-banker leaving resets the button's banker state; the current banker leaving
		// hides the button. CancelBanker is hidden either way.
		if(!isBanker && username.Equals(UserData.username)) {
			changeBeBankerButtonStatus(false);//由银上庄者退出庄家列表，执行的操作
		}else if(username.Equals(UserData.username)) {
			isShowBeBankerButton(false);//庄家退出，执行的操作,隐藏我要上庄按钮
		}


		CancelBanker.SetActive(false);

		
		// An empty username or an empty list skips the lookup and the reposition.
		if(username.Equals(string.Empty) || 0 == bankerList.Count) 
			return;
		
		// GameObject.Find searches the whole scene by name, not only the grid.
		GameObject bankerCell = GameObject.Find("BankerCell" + username);
		if(bankerCell) {
			bankerList.Remove(bankerCell);
			DestroyImmediate(bankerCell);
		}
						
		bankerListGrid.repositionNow = true;

		updateShow();
	}
	
	public void handleBankerListOldData(ArrayList bankerlist) {
		
		foreach(Hashtable obj in bankerlist) {
			addBankerToList(obj);
		}
	}
	
	public void updateLevel() {
		
		foreach(GameObject obj in bankerList) {						
			string name = obj.name;
			// Strips the 10-character "BankerCell" prefix, e.g. "BankerCellalice" becomes "alice",
			// to fetch that player's level.
			string user = name.Remove(0,10);			
			obj.GetComponent<BaccaratBankerCell>().updateLevel(
				BaccaratPlayerData.GetInstance().getPlayer(user).level);
		}
	}

	
	public void updateShow() {		

		foreach(GameObject obj in bankerList) {			
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1);
		}
	}

}
