/*
 * Drives the free-chips "like" panel. OnClickLike asks the external interface to perform the like,
 * and when it reports status "0" the server is told through becomefan.php. A server ret of 1 shows
 * a success dialog whose button calls OnClickClose, which reopens the free-chips list and destroys
 * this panel.
 */
using UnityEngine;
using System.Collections;

public class FreeChipsLike : MonoBehaviour, BGIRequestResult {
	private const int HTTP_TAG_LIKE = 1;

	public void requestSuccessed(string responeStr, int requestTag){
		// "ret" =>1 成功，0 用户不存在或之前已经赞过了
		if(string.IsNullOrEmpty(responeStr)){
			return;
		}
		Hashtable result = MiniJSON.jsonDecode(responeStr) as Hashtable;
		if(result == null){
			return;
		}
		// Any ret other than 1 shows nothing.
		int ret = int.Parse(result["ret"].ToString());
		if(ret == 1){
			FPAlertDialog.show(gameObject,"OnClickClose",FPAlertDialog.AlertStyle.Message,Localization.instance.Get("friend_like_success"));
		}
	}
	
	public void requestFail(int requestTag){
		
	}
	
	public void requestSuccessedTexture(Texture texure, int requestTag){
		
	}


	// Use this for initialization
	void Awake () {
		if(Base.IOS_IPAD){
			gameObject.AddComponent<FPanelHelper>();
		}
	}
	
	
	
	//=--------------------event
	public void OnClickClose(){
		GameObject obj = Instantiate (Resources.Load ("FreeChipsListPanel")) as GameObject;
		if (obj != null) {
			// The replacement panel is parented to the login scene's root panel at z -400 before
			// this one is removed.
			obj.transform.parent = LoginSceneManager.rootPanel.transform; 
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector3 (0, 0, -400);
		}
		
		DestroyImmediate (gameObject);
	}
	public void OnClickLike(){
		ExternalInterface.callExtern(121,new ExternalInterfaceCallback(LikeFinish));
	}
	public void LikeFinish(string data){
		if (string.IsNullOrEmpty (data)) {
						return;
				}
		Hashtable result = MiniJSON.jsonDecode(data) as Hashtable;
		if(result == null){
			return;
		}
		// A missing status key, or any value other than "0", ends the flow without contacting the
		// server.
		if (result.ContainsKey ("status") && result ["status"].ToString () == "0") {
			string url = Configs.HttpServerUrl+"/main/becomefan.php?sid="+ GardeVio.PelteNo.HallInfo.instance.player.uid+"&access_token="+FacebookPlugin.token+"&gametype="+Configs.GameType+"&sk="+UserData.sessionKey;
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, HTTP_TAG_LIKE, 20f, false, false);
		}
	}
}
