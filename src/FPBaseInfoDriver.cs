/*
 * Loads the signed-in player's profile over HTTP and fills the base-info panel, the avatar and the
 * VIP badge. getUserInfo sends a request tagged GetBaseInfoTag, but only while the
 * FPBaseValueDriver on UserValue has no player yet. The success callback decodes the JSON into a
 * new FPPlayerInfo and hands it to that driver, whose setter writes the labels. Awake shows the
 * non-VIP sprite first, Start hides vipFlag and removes the change-head and change-name buttons
 * for non-guest logins, and the callback may then switch to the VIP look. The remaining methods
 * open the rebate and rename dialogs or reload the avatar after an upload.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;
using obtarix.framework.data.binding;
using System;

public class FPBaseInfoDriver : MonoBehaviour ,BGIRequestResult{

	/// <summary>
	/// Requests share one set of BGIRequestResult callbacks, so the tag passed with a request is
	/// how its reply is told apart; the callbacks here act on GetBaseInfoTag only.
	/// </summary>
	private const int GetBaseInfoTag = 1;  //玩家游戏基本信息
	private const int ChangeNameTag = 2;   //玩家修改名称 tool
	
	/// <summary>
	/// UserValue must carry an FPBaseValueDriver. That driver's player field also serves
	/// getUserInfo as the "already loaded" check.
	/// </summary>
	public GameObject UserValue;
	private FPPlayerInfo player;
	
	/// <summary>
	/// vip标记.
	/// </summary>
	public GameObject vipFlag;
	
	public UISprite vipBtn;
	
	public GameObject rebatePrefab;
	
	void BGIRequestResult.requestSuccessed(string responeStr , int requestTag)
	{
		Debug.Log(responeStr);
		if(requestTag == GetBaseInfoTag){
			// Each successful reply builds a fresh FPPlayerInfo. Assigning it to the value driver
			// runs that driver's setter, which fills every stat label.
			player = new FPPlayerInfo();
			player.fromObject((System.Collections.Hashtable)MiniJSON.jsonDecode(responeStr));
			Debug.Log(player.nickname);
			UserValue.GetComponent<FPBaseValueDriver>().player = player;
			
			//加载头像
			FPBitmap image = transform.FindChild("DefaultProfile").GetComponent<FPBitmap>();
			image.isReplace = true;
			// The avatar URL is the configured base, then the username from this reply, then
			// "&type=large".
			image.imageUrl = Configs.HttpServerAvatarUrl + player.username + "&type=large";
			
			// The VIP decision reads the global HallInfo player, not the reply just decoded. Any
			// nonzero value counts as VIP and also shows vipFlag; otherwise vipFlag stays as Start
			// left it.
			if( HallInfo.instance.player.vip != 0 )
			{
				vipBtn.spriteName  = "hallScene_vip_icon";
				// The same 48 by 24 localScale is set here, in the other branch and in Awake, so
				// swapping sprite names never changes the button's size.
				vipBtn.transform.localScale = new Vector3( 48,24 ,0);
				NGUITools.SetActive(vipFlag, true);
			}else{
				vipBtn.spriteName  = "hallScene_notVip_icon";
				vipBtn.transform.localScale = new Vector3( 48,24 ,0);
			}
			 
		}
	}
	/// <summary>
	/// When the base-info request fails, no player is assigned, so a later getUserInfo call sends
	/// the request again.
	/// </summary>
	void BGIRequestResult.requestFail(int requestTag)
	{
		if(requestTag == GetBaseInfoTag){
			Debug.Log("FPMyBankBtDriver get content  fail!");	
		}
	}
	void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
	{
		
	}
	
	private void Awake(){
		vipBtn.spriteName  = "hallScene_notVip_icon";
		vipBtn.transform.localScale = new Vector3( 48,24 ,0);
	}
	void Start(){
		if(UserData.loginType != UserData.LoginType.GUEST) {
			Destroy (transform.FindChild("ChangHeadBt").gameObject);
			Destroy (transform.FindChild("ChangNameBt").gameObject);
		}

		NGUITools.SetActive(vipFlag, false);
	}
	
	public void getUserInfo()
	{
		if(UserValue.GetComponent<FPBaseValueDriver>().player == null)
		{
			string url = String.Empty;
			// A non-null username selects the username query. Otherwise the uid query is used.
			if(HallInfo.instance.player.username != null)
			{
					url = Configs.UserInfo + "?type=username&username="+ HallInfo.instance.player.username;
			}
			else
			{
					url = Configs.UserInfo + "?type=uid&uid="+HallInfo.instance.player.uid;
			}
		    Debug.Log("Guest Http Login URL:" + url);
			// The reply comes back later through requestSuccessed or requestFail carrying
			// GetBaseInfoTag.
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, GetBaseInfoTag, 20f, false, false);
			
		}
		else
		{		
			Debug.LogWarning("getUserInfo is allready ");
		}
		
	}
	//调用客户端换头像
	private void changeHead(){
		// Passes the native side the code 5 and a JSON object that holds the session key and the
		// upload URL. The result comes back as a JSON string to whenUploadPicFinish.
		ExternalInterface.callExtern(5, new ExternalInterfaceCallback(whenUploadPicFinish), MiniJSON.jsonEncode(DataUtil.Hash("sessionKey", UserData.sessionKey, "uploadurl", Configs.HttpServerUrl+"/mobile/rest.php?ac=uploadavatar&sessionKey="+UserData.sessionKey)));
	}
	private void whenUploadPicFinish(string data)
	{
		// Input that does not decode to a table, or that has no "status" key, is ignored. Status
		// "-1" and any status other than "0" both show the upload-failed text; "-1" passes null as
		// the dialog owner and the others pass this object.
		Hashtable ht = MiniJSON.jsonDecode(data) as Hashtable;
		if(ht != null)
		{
			if(ht.ContainsKey("status"))
			{
				string returnData = ht ["status"].ToString();
				if(returnData == "-1")
				{
					FPAlertDialog.show(null, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("upload_photo_fail", string.Empty));
				}
				else if(returnData == "0")
				{
					if(transform.FindChild("Texture") != null)
					{
						// The "Texture" child is removed before DefaultProfile reloads, so only
						// the newly loaded avatar remains.
						Destroy(transform.FindChild("Texture").gameObject);
					}
					//因为本地有缓存的头像，所以请求新头像的话如果与之前的文件名是相同的话，会把之前的缓存头像找出来，所以用到了该方法来加载图片的时候禁用缓存
					FPBitmap image = transform.FindChild("DefaultProfile").GetComponent<FPBitmap>();
					image.isReplace = true;
					image.imageUrl = Configs.HttpServerAvatarUrl + HallInfo.instance.player.username + "&type=large"; 

					// The top-bar avatar is found differently per platform. If neither platform
					// flag is set, it is not refreshed.
					if(Base.IOS_IPHONE){
						//通知TopResPanel更新头像
						GameObject.Find("Playerhead").GetComponent<TopBarAvatar>().freshDownloadHeadImage();
					}
					else if(Base.IOS_IPAD || Base.PC)
					{
						GameObject.Find("TopBar").GetComponentInChildren<TopBarAvatar>().freshDownloadHeadImage();
					}
					
				}
				else
				{
					FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("upload_photo_fail", string.Empty));
				}
			}
		}
	}

	
	//返水弹出层
	public void RebateDialog() 
	{
		// The dialog is created as a child of this panel at z -42 before the rebate data is read.
		// The player's rebate string must decode to a table that holds "status", "canget" and
		// "bonus".
		GameObject go = Instantiate(rebatePrefab) as GameObject;
				
		go.transform.parent = this.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = new Vector3(0,0,-42);
		
		string rebateInfo = HallInfo.instance.player.rebate;
		Hashtable rebateHashtable = MiniJSON.jsonDecode(rebateInfo) as Hashtable;
		
		//0可以领取，1不可领取
		string rebateType= rebateHashtable["status"].ToString();
		// canget is parsed from its string form. "True" or "true" gives true, while text such as
		// "1" makes Convert.ToBoolean throw a FormatException.
		bool rebateCanGet= Convert.ToBoolean(rebateHashtable["canget"].ToString());
		string rebateMoney = rebateHashtable["bonus"].ToString();
		
		// Only status "0" together with canget true passes false to ShowRebateDialog. Every other
		// combination passes true, and the bonus is shown either way.
		if("0".Equals(rebateType) && rebateCanGet)
		{
			go.GetComponent<BaccaratRebateMgr>().ShowRebateDialog(false,rebateMoney);
		}
		else
		{
			go.GetComponent<BaccaratRebateMgr>().ShowRebateDialog(true,rebateMoney);

		}
		
	}
	
	
	
	private void changeName(){
		// The rename panel is loaded from Resources and attached to this panel's parent, not to
		// this panel. It is scaled 1.5 on iPhone and 1 on iPad or PC, then placed at z -50.
		GameObject prefab = (GameObject)Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-ChangeName/FPanel-ChangeName"));
		prefab.transform.parent = transform.parent;
		if(Base.IOS_IPHONE){
			prefab.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		}
		else if(Base.IOS_IPAD || Base.PC)
		{
			prefab.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		prefab.transform.localPosition = new Vector3(0,0, -50);
	}
}
