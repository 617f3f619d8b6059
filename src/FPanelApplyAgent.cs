/*
 * Form for applying to become an agent. OnClickApply checks the required inputs, then sends them
 * with the selected region as a query string (request tag 1). The reply's ret code picks a success
 * or failure message. On success the form closes through OnClickCencal, which mirrors the
 * platform-specific way FPanelAgent.ApplyAgent opened it.
 */
using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

public class FPanelApplyAgent : MonoBehaviour, BGIRequestResult {
	
	public UIInput name;
	public UIInput number;
	public UIInput precture1;
	public UIInput precture2;
	public UIInput phone;
	public UIInput qq;
	
	#region BGIRequestResult implementation
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag) {
		Debug.Log(responeStr);
		if (requestTag == 1)
		{
			Hashtable hash = MiniJSON.jsonDecode(responeStr) as Hashtable;
			if (hash == null)
			{
			    FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("agent_apply_faild"));
			    return;
			}
			
			// ret 0 is success; any other code is appended to the failure key, e.g. 5 looks up
			// agent_apply_faild5.
			int result = int.Parse(hash["ret"].ToString());
			
			if (result == 0)
			{
				FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("agent_apply_success"));
				OnClickCencal();
			}
			else
			{
                FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Message, Localization.instance.Get("agent_apply_faild" + result));
			}
		}
	}
	
	void BGIRequestResult.requestFail (int requestTag) {
	}
	
	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag) {
	}
	#endregion
	
	public void OnClickApply()
	{
		// Required fields are checked in this order, and the first empty one shows its own
		// placeholder text as the warning; number and qq may be left empty.
		if (string.IsNullOrEmpty(name.text))
		{
			FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Warnning, name.defaultText);
			return;
		}
		if (string.IsNullOrEmpty(precture1.text))
		{
			FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Warnning, precture1.defaultText);
			return;
		}
		if (string.IsNullOrEmpty(precture2.text))
		{
			FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Warnning, precture2.defaultText);
			return;
		}

		if (string.IsNullOrEmpty(phone.text))
		{
			FPAlertDialog.show(null, string.Empty, FPAlertDialog.AlertStyle.Warnning, phone.defaultText);
			return;
		}

        // Each user value is percent-escaped; agent carries the region currently selected in
        // FPanelAgent.
        string url = Configs.HttpServerUrl
            + "/main/saler.php?ac=aply&gametype="
            + Configs.GameType + "&agent=" + FPanelAgent.currPrefecture
            + "&name=" + System.Uri.EscapeDataString(name.text) + "&IDs=" + System.Uri.EscapeDataString(number.text) + "&region=" + System.Uri.EscapeDataString(precture1.text)
            + "&state=" + System.Uri.EscapeDataString(precture2.text)
            + "&phone=" + System.Uri.EscapeDataString(phone.text) + "&msnqq=" + System.Uri.EscapeDataString(qq.text);
        // Logged before the session key is added.
        Debug.Log(url);
        url += "&sk=" + UserData.sessionKey;

        BGHttpRequest.newRequest(
            this,
            BGHttpRequest.RequestType.TEXT,
            url,
            1,
            20.0f,
            false,
            false
            );
    }
	
	public void OnClickCencal()
	{
		// iPhone panels are closed through FPanelHelper; iPad and PC panels were instantiated
		// directly, so they are destroyed.
		if (Base.IOS_IPHONE)
		{
			FPanelHelper.goBackCurrent();
		}
		else if (Base.IOS_IPAD || Base.PC)
		{
			DestroyImmediate(this.gameObject);
		}
	}
}
