/*
 * Drives the daily login reward: it fetches the reward table, opens the free-golds panel and
 * claims the day's bonus. Start schedules popFreePanel through FrameDelayCall, which requests the
 * config with tag 1 unless HallGetVipControl.showvip is set. A click requests with tag 2 only
 * while no reward table is cached. Both config tags go through analyzeData, which stores islogin,
 * day and reward. The claim request uses tag 3 and is handled by dealFreeGolds, which also updates
 * the open panel through its FPFreeGoldsDr.
 */
using UnityEngine;
using System;
using System.Collections;
using GardeVio.PelteNo;
public class FPFreeBtDr : MonoBehaviour, BGIRequestResult
{
    private string _islogin = string.Empty;
    private const int ReqCardFrTag = 1;
    private const int ReqManualFrTag = 2;
    private const int ReqFreeGolds = 3;
    private string day = string.Empty;
    private ArrayList reward;
    private GameObject email;
    /// <summary>
    /// Routes responses by tag: 1 and 2 are config responses, 3 is a bonus claim, and any other tag
    /// is only logged.
    /// </summary>
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
      
        Debug.Log(responeStr);
        if (requestTag == 1)
        {
            analyzeData(responeStr, 1);

        } else if (requestTag == 2)
        {
            analyzeData(responeStr, 2);
        
        }else if (requestTag== 3)
        {
            dealFreeGolds(responeStr);
        }

    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        if (requestTag == 1)
        {
            Debug.Log("FPMyBankBtDriver get content  fail!");
    }
       
    }
    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {

    }
    public string islogin
    {
        set
        {
            _islogin = value;
        }
        get
        {
            return _islogin;
        }

    }
    public string NowDay
    {
        set
        {
            day = value;
        }
        get
        {
            return day;
        }

    }
    void Start()
    {
        DelayCallFunc();
    }
    public void DelayCallFunc()
    {
        FrameDelayCall.Add(popFreePanel, 50, this, false, false);
    }
    void popFreePanel()
    {
        if (!HallGetVipControl.showvip)
        {
            getData(1);
        }
    }
    void getData(int type)
    {
        string urlString = Configs.HttpServerUrl + "/main/daily.php?ac=config&sk=" + UserData.sessionKey;
        Debug.Log(urlString);
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, urlString, type);
        return;

    }
    void OnClick()
    {

        if (reward == null)
        {
            getData(2);

        }
        else
        {
            startPanel(day, reward, islogin);
        }
    }
    /// <summary>
    /// Expects a JSON object with a DailyLoginReward array and a DailyLogin object holding islogin
    /// and day. With tag 1 the panel opens only when islogin is "0"; with tag 2 it always opens,
    /// followed by an alert chosen by islogin.
    /// </summary>
    void analyzeData(string responeStr, int requestTag)
    {
        Hashtable json_dataHash = (Hashtable)MiniJSON.jsonDecode(responeStr);

        ArrayList re = (ArrayList)json_dataHash["DailyLoginReward"];
        Hashtable dy = (Hashtable)json_dataHash["DailyLogin"];
        islogin = dy["islogin"].ToString();
        day = dy["day"].ToString();
        reward = re;
        if (requestTag == 1)
        {
            if (islogin == "0")
            {
                startPanel(day, reward, islogin);
            }
        }
        else if(requestTag==2)
        {
            startPanel(day, reward, islogin);
            if (islogin == "0")
            {
                FPAlertDialog.show(this.gameObject, "null", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("no_receive_day"));
            }
            else
            {
                FPAlertDialog.show(this.gameObject, "null", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("receive_day"));
            }
        }



    }
    /// <summary>
    /// reward is assigned last on purpose: the FPFreeGoldsDr reward setter reads the day and
    /// islogin already set and renders from them. When islogin is "0" that setter calls back
    /// through freeBt to claim the bonus, so freeBt must be set before it too.
    /// </summary>
    void startPanel(string day, ArrayList reward,string islogin)
    {

        email = Instantiate(Resources.Load("Profabs/FunctionPanel/FPanel-FreeGolds/FPanel-FreeGolds")) as GameObject;
        email.SetActive(true);
        email.transform.parent = LoginSceneManager.rootPanel.transform;
        email.transform.localScale = new Vector3(1, 1, 1);
        email.transform.localPosition = new Vector3(0, 0, -200);
        FPFreeGoldsDr fefFreeGolds = email.GetComponent<FPFreeGoldsDr>();
        fefFreeGolds.freeBt = this;
        fefFreeGolds.day = day;
        fefFreeGolds.islogin = islogin;
        fefFreeGolds.reward = reward;
        TweenAlpha.Begin(this.gameObject, 0.2f, 1f,0);
    }
    public void getGoldsOnClick(){
        string urlString = Configs.HttpServerUrl + "/main/daily.php?ac=getbonus&sk=" + UserData.sessionKey;
        Debug.Log(urlString);
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, urlString, 3);
    }
    /// <summary>
    /// Ignores a null or empty response. On ret "0" the reward is read at index NowDay, so day acts
    /// as a zero-based index: with NowDay "2" and rewards [100, 200, 300, ...] the player gains
    /// 300, NowDay becomes "3", and the open panel is re-rendered as already received.
    /// </summary>
    void dealFreeGolds(string responeStr){
        if (responeStr == null || responeStr == string.Empty)
            {
                return;
            }
        Hashtable json_dataHash = (Hashtable)MiniJSON.jsonDecode(responeStr);
        string errorCode = json_dataHash["ret"].ToString();
        string result = json_dataHash["msg"] == null ? null : json_dataHash["msg"].ToString();
        if (errorCode == "0")
        {
                string t = LangPack.getLang("receiving") + reward[System.Convert.ToInt32(NowDay)] + LangPack.getLang("chip");
                islogin = "1";

                GardeVio.PelteNo.HallInfo.instance.player.golds = GardeVio.PelteNo.HallInfo.instance.player.golds + long.Parse(reward[System.Convert.ToInt32(NowDay)].ToString());
                NowDay = (int.Parse(NowDay) + 1).ToString();
                // day and islogin are set before reward so the panel's reward setter renders with
                // the new values.
                if (email != null)
                {
                    FPFreeGoldsDr er = email.GetComponent<FPFreeGoldsDr>();
                    er.day = NowDay;
                    er.islogin = "1";
                    er.reward = reward;
                }

                // Both the success and the failure alerts pass "endGolds", the name of the method
                // below that destroys the panel.
                FPAlertDialog.show(this.gameObject, "endGolds", FPAlertDialog.AlertStyle.Message, t, true);
            
        }
        else
        {
            // Shows the server's msg when present, otherwise the localized receive_fail text.
            if (result == null)
                FPAlertDialog.show(this.gameObject, "endGolds", FPAlertDialog.AlertStyle.Message, LangPack.getLang("receive_fail"), true);
            else
                FPAlertDialog.show(this.gameObject, "endGolds", FPAlertDialog.AlertStyle.Message, result, true);
        }
    }
    void endGolds()
    {
        if (email != null)
        {
            Destroy(email);
        }
    }
}
