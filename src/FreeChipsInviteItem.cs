/*
 * Builds one selectable friend row. Type 0 reports to the invite panel; any other type reports to
 * the send-gift panel. CreateInviteItem instantiates the row, then assigning PlayerInfo starts the
 * avatar download and sets the name. Each click toggles the marker and moves the owning panel's
 * SelectNum by exactly one.
 */
using UnityEngine;
using GardeVio.PelteNo;

public class FreeChipsInviteItem : MonoBehaviour,BGIRequestResult {
	
	public GameObject avatar;
	
	public GameObject name;
	
	public GameObject select;
	
	/// <summary>
	/// 0=邀请  1=送礼
	/// </summary>
	private int type;
	
	private Player playerInfo;
	
	public Player PlayerInfo{
		get{
			return playerInfo;
		}
		set{
			playerInfo = value;
            // Falls back to the server avatar URL followed by the username when no picture URL is
            // given.
            if (!string.IsNullOrEmpty(playerInfo.headImageUrl))
                BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, playerInfo.headImageUrl, (int)Global.HttpRequestId.GET_IMAGE_ID, 20f, false, false);
            else
                BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl + playerInfo.username, (int)Global.HttpRequestId.GET_IMAGE_ID, 20f, false, false);
			name.GetComponent<UILabel>().text = playerInfo.nickname;
		}
	}
	
	private void Awake(){
		// Rows start unselected, which matches the panel's starting count of 0.
		select.SetActive(false);
	}
	
	/// <summary>
	/// 创建邀请条目
	/// </summary>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	public static void CreateInviteItem(GameObject parent,Player info,int type = 0){
		GameObject item = Instantiate(Resources.Load("FreeChips_InviteItem")) as GameObject;
		if(item != null){
			(item.transform as Transform).parent = parent.transform;
			(item.transform as Transform).localPosition = Vector3.zero;
			(item.transform as Transform).localScale = Vector3.one;
			item.GetComponent<FreeChipsInviteItem>().PlayerInfo = info;
			item.GetComponent<FreeChipsInviteItem>().type = type;
		}
	}
	
	/// <summary>
	/// Toggling by one each time keeps the panel's count equal to the number of active markers,
	/// provided select-all also updates both.
	/// </summary>
	private void OnClick(){
		if(select.activeSelf == false){
			select.SetActive(true);
			if(type == 0){
				FreeChipsInvite.onlyone.SelectNum++;
			}else{
				FreeChipsSendGift.onlyone.SelectNum++;
			}
		}else{
			select.SetActive(false);
			if(type == 0){
				FreeChipsInvite.onlyone.SelectNum--;
			}else{
				FreeChipsSendGift.onlyone.SelectNum--;
			}
		}
	}
	
	void BGIRequestResult.requestSuccessed(string responeStr, int requestTag){}
	
	void BGIRequestResult.requestFail(int requestTag){}
	
	/// <summary>
	/// Every texture result goes to the avatar; the tag is not checked.
	/// </summary>
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag){
		avatar.GetComponent<UITexture>().mainTexture = texure;
	}
}
