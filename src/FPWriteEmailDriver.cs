/*
 * Compose view for sending mail. The recipient comes either from a picked friend (fromId) or from
 * a message being replied to (fpEmail), and each setter clears the other's state. OnSubmitClick
 * validates the fields, refuses the player's own id and sends an HTTP request. The response status
 * picks the alert text, and success also switches to the inbox tab. cleanData resets every field
 * and both recipient sources.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;

public class FPWriteEmailDriver : MonoBehaviour, BGIRequestResult {

    public const int FPEmailSendTag = 5;

    public GameObject EmailReciever;
	public GameObject InputEmailTitle;
	public UIInput InputEmailId;
	public GameObject InputEmailContent;
    public GameObject InputEmailGolds;
    public GameObject InboxTab;
	private string _nickName;

	/// <summary>
	/// -1 means no friend has been picked.
	/// </summary>
	private string _fromId = "-1";

	public FPEmail _fpEmail;

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        if (requestTag == FPWriteEmailDriver.FPEmailSendTag)
        {
            Debug.Log(responeStr);
            System.Collections.Hashtable ret = (System.Collections.Hashtable)MiniJSON.jsonDecode(responeStr);
            // status must be present and numeric; a missing key or non-numeric text throws here.
            int success = System.Convert.ToInt32(ret["status"].ToString());


           
            string info = string.Empty;
            // A server error text, when present, replaces each case's default message.
            if (ret.ContainsKey("error"))
            {
                info = ret["error"].ToString();
            }

            // Status 0 checks the inbox tab before showing the alert. Statuses 1 and 2 differ only
            // in their fallback text, and any other status shows the server text, which may be
            // empty.
            if (success == 0)
            {
                Debug.LogWarning("成功 success!");

                InboxTab.GetComponent<UICheckbox>().isChecked = true;
                if (info == string.Empty)
                {
                    info = "send succeess!";
                }
                FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, info);
             
            }
            else if (success == 1)
            {
                Debug.LogWarning("钱不够 no enough money!");
                if (info == string.Empty)
                {
                    info = "send fail!";
                }
                FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, info);
            }
            else if (success == 2)
            {
                Debug.LogWarning("not find this user!");
                if (info == string.Empty)
                {
                    info = "can't find this person!";
                }
                FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, info);
            }
            else
            {
                FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, info);
            }
        }
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        if (requestTag == FPWriteEmailDriver.FPEmailSendTag)
        {
            print("FPEmail REQ  fail!");
            Debuger.log("FPEmail REQ  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
        
    }

	public string nickName{
		get{return _nickName;}
		set{
			_nickName = value;
			EmailReciever.GetComponent<UILabel>().Text = _nickName;
		}
	}

	/// <summary>
	/// Picking a friend drops any reply target, so OnSubmitClick takes the friend branch.
	/// </summary>
	public string fromId{
		get{return _fromId;}
		set{
			_fromId = value;
			_fpEmail = null;
			InputEmailId.label.Text = _fromId;
		}
	}

	/// <summary>
	/// A non-null reply target fills the recipient label, a "Reply: " title, the sender id and zero
	/// gold, and resets _fromId. Null only clears the field.
	/// </summary>
	public FPEmail fpEmail{
		get{return _fpEmail;}
		set{
			_fpEmail = value;
			if(_fpEmail != null)
			{
				EmailReciever.GetComponent<UILabel>().Text = _fpEmail.nickname;
				nickName = _fpEmail.nickname;

				_fromId = "-1";
				InputEmailTitle.GetComponent<UIInputExtend>().text = "Reply: " + _fpEmail.title;
				InputEmailId.label.Text = _fpEmail.fromid;
				InputEmailGolds.GetComponent<UIInput>().text = "0";

			}
		}
	}
	/// <summary>
	/// Checks run in order (gold format, recipient id, title, content), and the first failure shows
	/// its message and stops. Empty gold counts as "0".
	/// </summary>
	public void OnSubmitClick(){
        
        string strTitle = InputEmailTitle.GetComponent<UIInputExtend>().text;

        string strCon = InputEmailContent.GetComponent<UIInputExtend>().text;

        string golds = InputEmailGolds.GetComponent<UIInput>().text;

        string fId = InputEmailId.label.Text;
        if (golds==string.Empty)
        {
            golds = "0";
        }
        else if(!FPComTools.IsNumber(golds))
        {
            // Non-numeric gold stops the submit before any other field is checked.
            FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("input_integer", string.Empty));
            return;
        }
        Debug.LogWarning("strCon=" + strCon + "golds=" + golds);
        string strContent = WWW.EscapeURL(strCon);
        string newUrl = string.Empty;
        if (string.IsNullOrEmpty(fId))
        {
            FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("no_id_null",string.Empty));
        }
        else if (strTitle == string.Empty)
        {
            Debug.LogWarning("content can not be null!");
            FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("no_title_null", string.Empty));
        }
        else if (strContent == string.Empty)
        {
            Debug.LogWarning("content can not be null!");
            FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message,LangPack.getLang("no_content_null",string.Empty));
        }
        else
        {
            // Both branches build the same URL from the id field; they differ only in which id is
            // compared with the player's uid.
            if (_fpEmail != null)
            {
                if (_fpEmail.fromid == HallInfo.instance.player.uid.ToString())
                {
                    FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("notoyou", string.Empty));
                    Debug.LogWarning("Can't send to yourself");
                    return;
                }
                newUrl = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=sendout&toid=" + fId + "&title=" + WWW.EscapeURL(strTitle) + "&golds=" + golds + "&ps=" + strContent;
            }
            else
            {
                if (_fromId == HallInfo.instance.player.uid.ToString())
                {
                    FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("notoyou", string.Empty));
                    return;
                }
                newUrl = Configs.HttpServerUrl + "/main/mail.php?sessionKey=" + UserData.sessionKey + "&ac=sendout&toid=" + fId + "&title=" + WWW.EscapeURL(strTitle) + "&golds=" + golds + "&ps=" + strContent;
            }
            print("Guest Http Login URL:" + Configs.HttpServerUrl + "/main/mail.php");

            // Blocks sending any gold while in a game. The check runs after the URL is built but
            // before the request is made.
            if (golds != "0" && Global.isInGame())
            {
                FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("cansendingame", string.Empty));
                return;
            }
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, newUrl, FPEmailSendTag, 20f, false, false);
        }

	}

    public void sendMsg(string msg)
    {
    }

	/// <summary>
	/// Writes the backing fields directly rather than through the setters, so their cross-resetting
	/// and label updates do not run.
	/// </summary>
	public void cleanData(){
		EmailReciever.GetComponent<UILabel>().Text = LangPack.getLang("select_friend",string.Empty);
		InputEmailTitle.GetComponent<UIInputExtend>().text = "";
        InputEmailId.label.Text = "";
		InputEmailContent.GetComponent<UIInputExtend>().text = "";
        InputEmailGolds.GetComponent<UIInput>().text = "";
		_fromId = "-1";

		_nickName = string.Empty;
		_fpEmail = null;
	}

}
