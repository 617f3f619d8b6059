/*
 * Runs the reset-password panel. It prefills the stored email, sends an encrypted reset request
 * and shows the result in a dialog, then goes back from the current panel after a success. The ok
 * button's enabled state marks whether a request is pending, and the progress object is shown
 * while it is.
 */
using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

public class CyradorResetPass : MonoBehaviour {
	public UIInput email;
	public GameObject progress;
	public UIButton ok;
	
	void Awake(){
		progress.SetActive(false);
	}
	// Use this for initialization
	void Start () {
		email.text = CyradorRegLoginManager.emailAccount;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void showAlert(string msg, string callback){
		if (this.gameObject == null) {
			return;
		}
		GameObject alert = FPAlertDialog.show(this.gameObject, callback, FPAlertDialog.AlertStyle.Message, 
		                                      msg, true);
		alert.transform.parent = this.transform;
		alert.transform.localPosition = new Vector3 (0, 0, -80);
		alert.transform.localScale = Vector3.one;
	}
	//和登录界面一样，做弹窗
	void ResetEmailClick(){
		// Ignores clicks while a request is pending.
		if (!ok.isEnabled) {
			return;
		}
		if (string.IsNullOrEmpty (email.text)) {
			showAlert(Localization.instance.Get("emailempty"), null);
			return;
		}
		progress.SetActive (true);
		ok.isEnabled = false;//加http请求时消除raycast
		BGHttpRequest.simpleRequest (emailResetBack, BGHttpRequest.RequestType.TEXT, 
		                             Configs.CyradorUrl + "/api/user/reset_password?" +
		                             StringTools.EncryptVars(DataUtil.Hash("email", email.text), 
		                                                     CyradorRegLoginManager.CyradorRestKey), false, false);
	}
	void emailResetBack(object data){
		if (data == null) {
			progress.SetActive (false);
			ok.isEnabled = true;
			showAlert (Localization.instance.Get ("loginfailbyserver"), null);
			return;
		}
		Hashtable ret = MiniJSON.jsonDecode (data.ToString()) as Hashtable;
		progress.SetActive (false);
		if (ret == null || !ret.ContainsKey("status"))
		{
			ok.isEnabled = true;
			showAlert(Localization.instance.Get("loginfailbyserver"), null);
			return;
		}
		if (ret["status"].ToString() == "1")
		{
			showAlert(Localization.instance.Get("resetemailSuccess"), "regsucc");
		}
		else
		{
			// The failure text is looked up by status, so status 2 uses the key resetemailFail2.
			showAlert(Localization.instance.Get("resetemailFail" + ret["status"].ToString()),null);
		}
		ok.isEnabled = true;
	}
	/// <summary>
	/// Called from the success dialog; leaves the current panel.
	/// </summary>
	void regsucc(){
		FPanelHelper.goBackCurrent ();
	}	
}
