/*
 * Sends a nickname change request and reports the result in alert dialogs. changeNameOnClick
 * checks the input, sends the request with this object as the result handler, and swaps the form
 * for a Progress indicator. On status "0" the response restores the form; otherwise it stores the
 * new nickname and destroys this object. A failed request also destroys it.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;

public class FPChangeNameDr : MonoBehaviour, BGIRequestResult
{
	private const int GetBaseInfoTag = 1;

	void BGIRequestResult.requestSuccessed(string responeStr,int requestTag){
		Debug.Log(responeStr);
		if (requestTag == GetBaseInfoTag) {
			Hashtable hash = (Hashtable)MiniJSON.jsonDecode(responeStr); 
			string status = hash["status"].ToString();
			string nickname = hash["nickname"] == null?null:hash["nickname"].ToString();
			// Status "0" means the change was refused, so the form comes back for another try. Any
			// other status counts as success and uses the nickname the server returned.
			if (status == "0") {
				FPAlertDialog.show(gameObject,"success",FPAlertDialog.AlertStyle.Message,LangPack.getLang("change_name_fail"));
				transform.FindChild("Progress").gameObject.SetActive(false);
				transform.FindChild("ChangeName").gameObject.SetActive(true);
			}else{
				FPAlertDialog.show(gameObject,"success",FPAlertDialog.AlertStyle.Message,LangPack.getLang("change_name_success"));
				HallInfo.instance.player.nickname = nickname;
				Destroy(this.gameObject);
			}
		}
	}

	void BGIRequestResult.requestFail(int requestTag){
		Debug.Log("FPMyBankBtDriver get content  fail!");
		if (requestTag == GetBaseInfoTag) {
			Destroy(gameObject);
		}
	}

	void BGIRequestResult.requestSuccessedTexture(Texture texure,int requestTag){
	}
	

	
	// Use this for initialization
	void Awake () {
		transform.FindChild("Progress").gameObject.SetActive(false);
	}
		
	public GameObject InputName;
	
	private void changeNameOnClick(){
		string rename = InputName.GetComponent<UIInputSysfont>().text;
		if (rename == null || rename == string.Empty) {
			FPAlertDialog.show(gameObject,"success",FPAlertDialog.AlertStyle.Message,LangPack.getLang("no_name_null"));
		}else{
			// The name is URL-escaped so spaces and symbols survive the query string.
			string url = Configs.HttpServerUrl+"/mobile/rest.php?ac=rename&sessionKey="+UserData.sessionKey+"&nickname="+WWW.EscapeURL(rename);
			BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, GetBaseInfoTag, 20, false, false);
			transform.FindChild("Progress").gameObject.SetActive(true);
			transform.FindChild("ChangeName").gameObject.SetActive(false);
		}
	}
}
