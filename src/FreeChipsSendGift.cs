/*
 * Gift-sending panel. Start fills itemParent with one invite item per FP friend. SelectNum tracks
 * how many items are selected and refreshes the chip total and the select-all label.
 * OnClickSendGift posts the selected usernames; on a ret of "0" the returned mycoin amount is
 * added to the player's golds and a dialog closes back to the list.
 */
using UnityEngine;
using System.Collections;

public class FreeChipsSendGift : MonoBehaviour, BGIRequestResult {
	private const int HTTP_TAG_INVITE_RESULT = 2;

	public UILabel info;
	public UILabel chips;
	public UIButton allSelect;
	public GameObject itemParent;
	public static FreeChipsSendGift onlyone = null;
	private int selectNum;
	private long maxChips;
	public void requestSuccessed(string responeStr, int requestTag){
		if(requestTag == HTTP_TAG_INVITE_RESULT && !string.IsNullOrEmpty(responeStr)){
			Hashtable result = MiniJSON.jsonDecode(responeStr) as Hashtable;
			// Unlike the like panel, success here is signalled by ret "0".
			string ret = result["ret"].ToString() as string;
			
			if (ret.Equals("0"))
			{
				GardeVio.PelteNo.HallInfo.instance.player.golds += long.Parse(result["mycoin"].ToString());
				FPAlertDialog.show(gameObject,"OnClickClose",FPAlertDialog.AlertStyle.Message,Localization.instance.Get("friend_sendgift_success"));
				
			}
		}
	}
	
	
	public void requestFail(int requestTag){
		
	}
	
	public void requestSuccessedTexture(Texture texure, int requestTag){
		
	}
	public int SelectNum{
		get{return selectNum;}
		set{
			selectNum = value;
			// The total is capped at maxChips; for example, with a gift of 1000 per friend and
			// maxChips 2500, three selections give 3000, which is shown as 2500.
			long sendChips = selectNum * UserData.sendFriendGift;
			if(sendChips > maxChips)sendChips = maxChips;
			chips.text = string.Format(Localization.instance.Get("freechips_invite_chips"),NumberUtil.formatAddDou(sendChips.ToString()));
			
			GameObject grid = itemParent;
			// Everything counts as selected when the count equals itemParent's child count, and
			// the button then offers to cancel all.
			if(selectNum == grid.transform.childCount){
				allSelect.GetComponentInChildren<UILabel>().text = Localization.instance.Get("freechips_allcancel_btn");
			}else{
				allSelect.GetComponentInChildren<UILabel>().text = Localization.instance.Get("freechips_allselect_btn");
			}
		}
	}
	public long MaxChips{
		set{
			maxChips = value;
			info.text = Localization.instance.Get("freechips_sendgift_info") + NumberUtil.formatAddDou(maxChips.ToString())+Localization.instance.Get("chip");
		}
	}
	
	// Use this for initialization
	void Awake () {
		if(Base.IOS_IPAD){
			gameObject.AddComponent<FPanelHelper>();
		}
		onlyone = this;
		// This runs the setter before any friend item exists, so chips, allSelect and itemParent
		// must already be assigned.
		SelectNum = 0;
	}
	// Use this for initialization
	void Start () {
		CreateFriendList ();
	}
	
	
	//=--------------------event
	public void OnClickSelectAll(){
		bool display=true;
		GameObject grid = itemParent;
		// Toggles the selection: if every item is selected, all are cleared, otherwise all are
		// selected; each item's select object shows its state.
		if(selectNum == grid.transform.childCount){
			SelectNum = 0;
			display = false;
		}else{
			SelectNum = grid.transform.childCount;
		}
		foreach(FreeChipsInviteItem item in grid.GetComponentsInChildren<FreeChipsInviteItem>()){
			item.select.SetActive(display);
		}
	}
	
	public void OnClickSendGift(){
		GameObject grid = itemParent;
		ArrayList list = new ArrayList();
		foreach(FreeChipsInviteItem item in grid.GetComponentsInChildren<FreeChipsInviteItem>()){
			// Only items whose select object is active are sent, and their usernames go into the
			// URL as a JSON array.
			if(item.select.activeSelf){
				list.Add(item.PlayerInfo.username);
			}
		}
		string url = Configs.HttpServerUrl+"/main/sendgift.php?sk="+UserData.sessionKey +"&gametype="+Configs.GameType+"&uids="+MiniJSON.jsonEncode(list);
		BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, HTTP_TAG_INVITE_RESULT, 20f, false, false);
		
	}
	
	public void OnClickClose(){
		GameObject obj = Instantiate (Resources.Load ("FreeChipsListPanel")) as GameObject;
		if (obj != null) {
			obj.transform.parent = LoginSceneManager.rootPanel.transform; 
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3 (0, 0, -400);
		}
		
		DestroyImmediate (gameObject);
	}
	
	public void CreateFriendList()
	{
		//创建FP好友列表
		for(int i=0;i < FPanelData.MyFriends.Count;i++){
			// Entries that are not FPCardFrInfo are skipped, and uid must parse as an int.
			FPCardFrInfo item = FPanelData.MyFriends[i] as FPCardFrInfo;
			if(item == null){
				continue;
			}
			GardeVio.PelteNo.Player player = new GardeVio.PelteNo.Player();
			player.uid = int.Parse(item.uid);
			player.nickname = item.nickname;
			player.username = item.username;
			FreeChipsInviteItem.CreateInviteItem(itemParent,player,1);
		}
		
		itemParent.GetComponent<UIGrid>().Reposition();
	}
}
