/*
 * Shows and requests a rebate bonus: ShowRebateDialog switches the button between a disabled and
 * an enabled look, and SendRebateReq issues an HTTP request whose reply comes back through
 * requestSuccessed, which shows the result in an alert.
 */
using UnityEngine;
using System.Collections;
using System;

public class BaccaratRebateMgr : MonoBehaviour, BGIRequestResult
{
    public UIButton btn;
    public UILabel bonus;

    /// <summary>
    /// The parameter hides the bonus field, which is why the label is reached through this. Turning
    /// off the collider keeps the button from receiving clicks.
    /// </summary>
    public void ShowRebateDialog(bool isDisabled,string bonus)
    {
        if (isDisabled)
        {
            btn.tweenTarget.GetComponent<UISprite>().spriteName = "hui";
            btn.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            btn.tweenTarget.GetComponent<UISprite>().spriteName = "lan";
            btn.GetComponent<BoxCollider>().enabled = true;
        }
        this.bonus.Text =  bonus;
    }

    public void SendRebateReq()
    {

        string url = Configs.HttpServerUrl + "/main/match.php?cmd=vipbonus&sk=" + UserData.sessionKey;
        // Request tag 1 is what requestSuccessed matches to route the reply to AnalyzeRebateData.
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, 1, 20f, false, false);

    }

    //处理返水数据
    private void AnalyzeRebateData(string data)
    {
        Hashtable jsonH = MiniJSON.jsonDecode(data) as Hashtable;

        string result = jsonH["result"].ToString();
        // A result of "0" shows the returned bonus in the localized message; any other result
        // shows the error message.
        if (result.Equals("0"))
        {
            string rebate = jsonH["bonus"].ToString();
            
            FPAlertDialog.show(this.gameObject, string.Empty, FPAlertDialog.AlertStyle.Message, string.Format(LangPack.getLang("award_rebate", string.Empty), rebate), true);
        }
        else
        {
            FPAlertDialog.show(this.gameObject, string.Empty, FPAlertDialog.AlertStyle.Message, string.Format(LangPack.getLang("award_rebate_error", string.Empty), new object[]{}), true);
        }
    }

    public void requestSuccessed(string responeStr, int requestTag)
    {
        if (requestTag == 1)
        {
            AnalyzeRebateData(responeStr);
        }

    }

    public void requestSuccessedTexture(Texture texture, int requestTag)
    {
    }

    public void requestFail(int requestTag)
    {
    }
}
