/*
 * Runs one row of the free-chips list. ShowItem fills in the labels and stores the row's type and
 * chip amount. OnClickGet then acts by type: like, invite and send-gift each open their own panel
 * and destroy the list three levels up. The invite and send-gift panels are also given the amount
 * as their cap. free_golds instead claims over HTTP, and requestSuccessed adds the golds and
 * disables the button on success.
 */
using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

public class FreeChipsItem : MonoBehaviour,BGIRequestResult {
	
	/// <summary>
	/// 道具名
	/// </summary>
	public UILabel name;
	
	/// <summary>
	/// 筹码
	/// </summary>
	public UILabel chips;
	
	/// <summary>
	/// 按钮
	/// </summary>
	public UIButton btn;
	
	/// <summary>
	/// 道具类型
	/// </summary>
	private string type;
	
	private long chipsNum;
	
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag){
		Debug.LogError(responeStr);
		if(string.IsNullOrEmpty(responeStr)) return;	
		if(requestTag == (int)Global.HttpRequestId.GET_FREECHIP_LIST){
			Hashtable table = MiniJSON.jsonDecode(responeStr) as Hashtable;
			if(table == null) return;
			
			// The response shape is {"got_free_golds":{"rel","golds"}}. A rel of 1 means the claim
			// succeeded.
			table = table["got_free_golds"] as Hashtable;
			if(table == null) return;

			int rel = int.Parse(table["rel"].ToString());
			if(rel == 1){ // 成功
				// Adds to the total, whereas the invite flow replaces it.
				HallInfo.instance.player.golds += long.Parse(table["golds"].ToString());

				// The dialog gets an empty callback name, so the list stays open.
				FPAlertDialog.show(gameObject,string.Empty,FPAlertDialog.AlertStyle.Message,Localization.instance.Get("freechips_get_success"));
				btn.GetComponentInChildren<UILabel>().text = Localization.instance.Get("freechips_get_cannot");
				(btn.GetComponentInChildren<UISprite>() as UISprite).spriteName = "getchips_got_btn";
				// Disabling the button prevents a second claim from this row.
				btn.GetComponent<UIButton>().enabled = false ;
			}else{
				FPAlertDialog.show(gameObject,string.Empty,FPAlertDialog.AlertStyle.Message,Localization.instance.Get("freechips_get_faild"));
			}
		}	
	}
	
	void BGIRequestResult.requestFail(int requestTag){}
	
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag){}
	
	/// <summary>
	/// 显示条目
	/// </summary>
	/// <param name='name'>
	/// Name.
	/// </param>
	/// <param name='chips'>
	/// Chips.
	/// </param>
	/// <param name='statue'>
	/// Statue.
	/// </param>
	public void ShowItem(string name,string chips,int statue,string typeStr){
		type = typeStr;
		this.name.text = name;
		this.chips.text = "+" + NumberUtil.formatAddDou(chips) + Localization.instance.Get("chip");
		// chips must be a whole number. Example: "5000" shows "+" with the formatted value and the
		// chip suffix, and 5000 is kept as the cap.
		chipsNum = long.Parse(chips);
		// Status 0 shows the greyed "got" look and disables the button; any other value leaves it
		// clickable.
		if(statue == 0){
			btn.GetComponentInChildren<UILabel>().text = Localization.instance.Get("freechips_get_cannot");
			(btn.GetComponentInChildren<UISprite>() as UISprite).spriteName = "getchips_got_btn";
			btn.GetComponent<UIButton>().enabled = false ;
		}else{
			btn.GetComponentInChildren<UILabel>().text = Localization.instance.Get("freechips_get_can");
		}
	}
	
	/// <summary>
	/// 单击领取按钮事件
	/// </summary>
	public void OnClickGet(){
		// A type not listed here does nothing.
		switch(type){
			case "page_like":
				showLikePanel();
				// The new panel is created first, then the list that holds this row (three parents
				// up) is destroyed, which removes this row too.
				DestroyImmediate(gameObject.transform.parent.parent.parent.gameObject);
				break;
			case "invite_friend":
				showInvitePanel();
				DestroyImmediate(gameObject.transform.parent.parent.parent.gameObject);
				break;
			case "send_gift":
				showSendGiftPanel();
				DestroyImmediate(gameObject.transform.parent.parent.parent.gameObject);
				break;
			case "free_golds":
				// Keeps the list open; the result arrives in requestSuccessed tagged
				// GET_FREECHIP_LIST.
				BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/activity/free_golds_check.php?ac=getfreegolds&sk="+UserData.sessionKey, (int)Global.HttpRequestId.GET_FREECHIP_LIST, 20f, false, false);
				break;
		}
	}
	
	private void showLikePanel(){
		GameObject likePanel = Instantiate(Resources.Load("FreeChips_Like")) as GameObject;
				
		if(likePanel != null){
			(likePanel.transform as Transform).parent = LoginSceneManager.rootPanel.transform;
			(likePanel.transform as Transform).localPosition = new Vector3(0f,0f,-400f);
			(likePanel.transform as Transform).localScale = Vector3.one;
		}
	}
	
	private void showInvitePanel(){
		GameObject invitePanel = Instantiate(Resources.Load("FreeChips_InviteFriend")) as GameObject;	
		if(invitePanel != null){
			(invitePanel.transform as Transform).parent = LoginSceneManager.rootPanel.transform;
			(invitePanel.transform as Transform).localPosition = new Vector3(0f,0f,-400f);
			(invitePanel.transform as Transform).localScale = Vector3.one;

			// Passes the row's chip amount on, so the invite reward shown never exceeds it.
			invitePanel.GetComponent<FreeChipsInvite>().MaxChips = chipsNum;
		}
	}
	
	private void showSendGiftPanel(){
		GameObject sendPanel = Instantiate(Resources.Load("FreeChips_SendGift")) as GameObject;
		
		if(sendPanel != null){
			(sendPanel.transform as Transform).parent = LoginSceneManager.rootPanel.transform;
			(sendPanel.transform as Transform).localPosition = new Vector3(0f,0f,-400f);
			(sendPanel.transform as Transform).localScale = Vector3.one;
			sendPanel.GetComponent<FreeChipsSendGift>().MaxChips = chipsNum;
		}
	}
}
