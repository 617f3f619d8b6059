/*
 * Runs the invite-friends panel. On Start it asks the native side for a friend list, and
 * AnalyzeFbFriend adds one FreeChipsInviteItem row per entry under itemParent. Rows reach this
 * panel through the static onlyone and step SelectNum up or down. The SelectNum setter recomputes
 * the reward label, capped by maxChips, and switches the select-all caption. Inviting either
 * invites everyone or sends the chosen ids. A status "0" result is then reported to the server,
 * and the server's answer updates the player's golds and shows a dialog that closes the panel.
 */
using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

public class FreeChipsInvite : MonoBehaviour,BGIRequestResult {
	
	/// <summary>
	/// Points to whichever instance woke last. Rows call into it without holding their own
	/// reference, so at most one invite panel should exist at a time.
	/// </summary>
	public static FreeChipsInvite onlyone=null;
	
	/// <summary>
	/// 提示语
	/// </summary>
	public UILabel info;
	
	/// <summary>
	/// 筹码数量
	/// </summary>
	public UILabel chips;
	
	/// <summary>
	/// 全选按钮
	/// </summary>
	public UIButton allSelect;
	
	/// <summary>
	/// 列表容器
	/// </summary>
	public GameObject itemParent;

	/// <summary>
	/// Counts the selected rows. Only the SelectNum setter should change it, so that the labels
	/// stay in step with the count.
	/// </summary>
	private int selectNum;
	
	public int SelectNum{
		
		get{
			return selectNum;
		}
		
		set{
			selectNum = value;
			// Example: 3 selected with inviteFriendChips 1000 gives 3000; with maxChips 2000 the
			// label shows 2000.
			long chipsNum = selectNum * UserData.inviteFriendChips ;
			if(chipsNum > maxChips){
				chipsNum = maxChips;
			}
			chips.text = string.Format(Localization.instance.Get("freechips_invite_chips"),NumberUtil.formatAddDou(chipsNum.ToString()));
			// The comparison is against the current row count, so with no rows and nothing
			// selected (0 == 0) the button already shows the cancel caption.
			if(selectNum == itemParent.transform.childCount){
				allSelect.GetComponentInChildren<UILabel>().text = Localization.instance.Get("freechips_allcancel_btn");
			}else{
				allSelect.GetComponentInChildren<UILabel>().text = Localization.instance.Get("freechips_allselect_btn");
			}
		}
	}
	
	private long maxChips;
	
	public long MaxChips{
		set{
			// FreeChipsItem assigns this right after instantiating the panel, which is after Awake
			// has run. The cap therefore takes effect on the next SelectNum change.
			maxChips = value;
			info.text = Localization.instance.Get("freechips_invite_info") + NumberUtil.formatAddDou(maxChips.ToString()) + Localization.instance.Get("chip");
		}
	}


	private void Awake(){
		if(Base.IOS_IPAD){
			gameObject.AddComponent<FPanelHelper>();
		}
		onlyone = this;
		// Runs the setter so the chip label and the button caption are filled in. Here maxChips is
		// still 0, which is harmless because the product is 0 anyway.
		SelectNum = 0;
	}

	private void Start(){
		// The friend list comes back asynchronously through AnalyzeFbFriend.
		ExternalInterface.callExtern(ExternalInterfaceEnum.CFunc_Back,new ExternalInterfaceCallback(AnalyzeFbFriend));
	}
		
	/// <summary>
	/// 点击全选按钮
	/// </summary>
	public void OnClickSelectAll(){
		// Toggles: if every row is already selected, all are cleared; otherwise all are selected.
		// The count is set first, then each row's marker is made to match.
		bool show = true;

		// 已经全选
		if(selectNum == itemParent.transform.childCount){
			SelectNum = 0;
			show = false;
		}else{
			SelectNum = itemParent.transform.childCount;
		}
		
		// 遍历所有item
		FreeChipsInviteItem[] items = itemParent.GetComponentsInChildren<FreeChipsInviteItem>();
		foreach(FreeChipsInviteItem item in items){
			item.select.SetActive(show);
		}
	}

	/// <summary>
	/// 单击邀请按钮事件
	/// </summary>
	public void OnClickInvite(){
		// 全选 使用邀请界面
		if(selectNum == itemParent.transform.childCount){
			// With everything selected, no ids are passed; the native call does the full invite on
			// its own.
			ExternalInterface.callExtern(ExternalInterfaceEnum.CFunc_InviteFriendsWithoutWindow,new ExternalInterfaceCallback(InviteFinish));
		}else{  // 部分邀请
			// Collects the username of each row whose marker is on. AnalyzeFbFriend stored the
			// friend id in username, and the list is sent as a JSON array.
			ArrayList fbIds = new ArrayList();
			FreeChipsInviteItem[] items = itemParent.GetComponentsInChildren<FreeChipsInviteItem>();
			foreach(FreeChipsInviteItem item in items){
				if(item.select.activeSelf){
					fbIds.Add(item.PlayerInfo.username);
				}
			}

            ExternalInterface.callExtern(ExternalInterfaceEnum.CFunc_InviteFriendsWithoutWindow1, new ExternalInterfaceCallback(InviteFinish), MiniJSON.jsonEncode(fbIds));  // 支持Native	
		}
	}

	/// <summary>
	/// 关闭面板
	/// </summary>
	public void OnClickClose(){
		// Closing brings back the free-chips list panel from Resources before this panel is
		// destroyed.
		GameObject listPanel = Instantiate(Resources.Load("FreeChipsListPanel")) as GameObject;
		if(listPanel != null){
			(listPanel.transform as Transform).parent = LoginSceneManager.rootPanel.transform;
			(listPanel.transform as Transform).localScale = Vector3.one;
			(listPanel.transform as Transform).localPosition = new Vector3(0f,0f,-400f);
		}

		DestroyImmediate(gameObject);
	}
	
	/// <summary>
	/// 邀请成功回调方法
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	public void InviteFinish(string data){
		Debug.Log("=====InviteFinish_data======Debug" + data);
		Hashtable table = MiniJSON.jsonDecode(data) as Hashtable;
		// Only a string status of "0" counts as success. The returned postendIDs are re-encoded as
		// JSON into the query string, and the request reuses PLAY_LOTTERY_ID as its tag.
		if(table.ContainsKey("status") && table["status"].ToString() == "0"){			
			string url = Configs.HttpServerUrl + "/main/invitecall.php?sid=" +
				HallInfo.instance.player.uid + 
				"&access_token=" + FacebookPlugin.token +
				"&gametype=" + Configs.GameType + 
				"&postendIDs=" + MiniJSON.jsonEncode(table["postendIDs"])+
                "&sk="+UserData.sessionKey;
			Debug.Log("=========InveteFinish__URL===================" + Configs.HttpServerUrl + "/main/invitecall.php");
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, (int)Global.HttpRequestId.PLAY_LOTTERY_ID, 20f, false, false);	
		}
	}
	
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag){
		 // The tag check matches the request sent by InviteFinish. When present, golds replaces
		 // the player's total rather than adding to it.
		 if(requestTag == (int)Global.HttpRequestId.PLAY_LOTTERY_ID && !string.IsNullOrEmpty(responeStr)){
         	Hashtable table = MiniJSON.jsonDecode(responeStr) as Hashtable;
         	if(table.ContainsKey("golds")){
         		HallInfo.instance.player.golds = long.Parse(table["golds"].ToString());
         	}
         	// The dialog receives this object and the name OnClickClose, which leads back to the
         	// list panel.
         	FPAlertDialog.show(gameObject,"OnClickClose",FPAlertDialog.AlertStyle.Message,Localization.instance.Get("friend_invite_success"));
        }
	}
	
	/// <summary>
	/// A failed report shows nothing, and the panel stays open.
	/// </summary>
	void BGIRequestResult.requestFail(int requestTag){}
	
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag){}
	
	/// <summary>
	/// 解析 facebook 好友数据
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	public void AnalyzeFbFriend(string data){
        // The expected shape is {"data":[{"id","name","picture":{"data":{"url"}}}]}. An empty
        // string, a non-object root, or a missing array all leave the list empty.
        if (string.IsNullOrEmpty(data)) return;
        Hashtable rt = MiniJSON.jsonDecode(data) as Hashtable;
        if (rt == null) return;
        ArrayList dataArray = rt["data"] as ArrayList;
        if (dataArray == null) return;
        Player p = null;
        Hashtable tmpTable;
        for (int i = 0; i < dataArray.Count; i++) {
            tmpTable = dataArray[i] as Hashtable;
            if (tmpTable == null) continue;
            
            p = new Player();

			// id becomes username, and OnClickInvite later sends it.
			p.username = tmpTable["id"].ToString();
			p.nickname = tmpTable["name"].ToString();
			Hashtable pic = tmpTable["picture"] as Hashtable;
			pic = pic["data"] as Hashtable;
			p.headImageUrl = pic["url"].ToString();

            FreeChipsInviteItem.CreateInviteItem(itemParent,p);
        }

        // Runs once after all rows exist so the grid lays them out together.
        itemParent.GetComponent<UIGrid>().Reposition();
	}
}
