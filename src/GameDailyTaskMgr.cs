/*
 * Drives a two-task daily reward panel, one task counting rounds played and one counting wins.
 * Awake builds three request URLs from the server address and session key, and Start resets the
 * panel to hidden with both claim buttons disabled. Opening the panel sends a list request. The
 * reply is routed by tag through requestSuccessed; it shows the dialog, stores each task's count,
 * progress and remark, and enables a claim button when that task's ret is 0. A claim sends the
 * stored remark back, and a ret of 0 reloads user info, shows the chips received and resets the
 * panel.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameDailyTaskMgr : MonoBehaviour, BGIRequestResult
{
    public UIButton dailyTaskBtn;
    public GameObject dialogBox;
    public UILabel roundName;
    public UIButton roundBtn;
    public UILabel winName;
    public UIButton winBtn;

    private enum DailyTaskType
    {
        None,
        Round,
        Win
    }

    /// <summary>
    /// Each request carries one of these tags, and requestSuccessed matches it to pick the parser,
    /// so they must stay distinct.
    /// </summary>
    private const int dailyTaskListReqTag = 1;
    private const int roundChipsReqTag = 2;
    private const int winChipsReqTag = 3;

    private string dailyTaskListUrl;
    private string roundChipsUrl;
    private string winChipsUrl;

    /// <summary>
    /// True means the panel counts as closed; Rest sets it and each daily-task button click flips
    /// it.
    /// </summary>
    private bool isClosingDailyTaskPanel = false;

    /// <summary>
    /// Filled from the last list reply: remark is echoed in the claim URL, and rounds/count feed
    /// the disabled button label.
    /// </summary>
    private int roundRemark;
    private int roundRounds;
    private int roundCount;

    private int winRemark;
    private int winRounds;
    private int winCount;

    private void Awake()
    {
        string url = Configs.HttpServerUrl + "/main/daily_task.php?sk=" + UserData.sessionKey;
        dailyTaskListUrl = url + "&ac=list";
        // The remark is appended when the request is sent, so remark 3 gives
        // "...&type=rounds&remark=3".
        roundChipsUrl = url + "&ac=get&type=rounds&remark=";
        winChipsUrl = url + "&ac=get&type=wins&remark=";

        SetPanelPosition();
        // The collider centre is in local space, so the negated position, for (-445, 236) giving
        // (445, -236), centres it on the parent's origin when the scale is one; it is enabled only
        // while the dialog is shown.
        transform.GetComponent<BoxCollider>().center = new Vector3(-transform.localPosition.x, -transform.localPosition.y, 0f);
    }
	
    private void Start()
    {
		Rest();
    }

    private void Rest()
    {
        EnableButton(roundBtn, false, DailyTaskType.Round);
        EnableButton(winBtn, false, DailyTaskType.Win);
        dialogBox.SetActive(false);
        transform.GetComponent<BoxCollider>().enabled = false;
        isClosingDailyTaskPanel = true;
    }

    private void SetPanelPosition()
    {
        Vector3 position = Vector3.zero;
		position = new Vector3(-445, 236, -45);
        transform.localPosition = position;
    }

    private void OnDailyTaskButtonClick()
    {
        // The flag flips before the request is sent; the dialog appears only if the list reply
        // parses, yet the next click still takes the closing branch.
        isClosingDailyTaskPanel = !isClosingDailyTaskPanel;
        if (isClosingDailyTaskPanel)
        {
            dialogBox.SetActive(false);
            transform.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            SendDailyTaskListReq();
        }
    }

    private void OnReceiveRoundChipsButtonClick()
    {
        SendRoundChipsReq();
    }

    private void OnReceiveWinChipsButtonClick()
    {
        SendWinChipsReq();
    }

    private void SendDailyTaskListReq()
    {
        Debug.Log("dailyTaskListUrl request");
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, dailyTaskListUrl, dailyTaskListReqTag, 20F, false, false);
    }

    private void SendRoundChipsReq()
    {
        Debug.Log("roundChipsUrl remark=" + roundRemark);
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, roundChipsUrl + roundRemark, roundChipsReqTag, 20F, false, false);
    }

    private void SendWinChipsReq()
    {
        Debug.Log("winChipsUrl remark=" + winRemark);
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, winChipsUrl + winRemark, winChipsReqTag, 20F, false, false);
    }

    private void EnableButton(UIButton button, bool isEnable, DailyTaskType type)
    {
        // Disabling the collider is what makes a disabled button ignore clicks; the sprite swap
        // only changes its look.
        button.transform.Find("Background").GetComponent<UISprite>().spriteName = isEnable ? "daily_task_receive_btn1" : "daily_task_receive_btn2";
        button.GetComponent<BoxCollider>().enabled = isEnable;
        if (type == DailyTaskType.Round)
        {
            // A disabled button shows progress from the stored fields, so 3 of 5 rounds gives
            // "3/5"; before any list reply both buttons read "0/0".
            button.transform.Find("Label").GetComponent<UILabel>().Text = isEnable ? Localization.instance.Get("daily_task_button_name1") : roundRounds + "/" + roundCount;
        }
        else if (type == DailyTaskType.Win)
        {
            button.transform.Find("Label").GetComponent<UILabel>().Text = isEnable ? Localization.instance.Get("daily_task_button_name1") : winRounds + "/" + winCount;
        }
    }

    private void AnalyzeDailyTaskListData(string data)
    {
        Debug.Log("AnalyzeDailyTaskListData=" + data);
        // A reply that does not decode to a JSON object is dropped, and the dialog stays hidden.
        Hashtable table = MiniJSON.jsonDecode(data) as Hashtable;
        if (table == null)
        {
            return;
        }

        dialogBox.SetActive(true);
        transform.GetComponent<BoxCollider>().enabled = true;

        Hashtable roundTable = table["rounds"] as Hashtable;
        // These fields are read before EnableButton because its disabled label uses roundRounds
        // and roundCount; the count key is "countr" here and "countw" for wins.
        roundCount = Convert.ToInt32(roundTable["countr"]);
        roundRemark = Convert.ToInt32(roundTable["remark"]);
        roundRounds = Convert.ToInt32(roundTable["rounds"]);
        int roundRet = Convert.ToInt32(roundTable["ret"]);
        // A ret of 0 is taken as claimable and enables the button; any other value shows progress
        // instead.
        if (roundRet == 0)
        {
            EnableButton(roundBtn, true, DailyTaskType.Round);
        }
        else
        {
            EnableButton(roundBtn, false, DailyTaskType.Round);
        }

        roundName.Text = string.Format(Localization.instance.Get("daily_task_round_label_name"), roundCount);

        Hashtable winTable = table["wins"] as Hashtable;
        winCount = Convert.ToInt32(winTable["countw"]);
        winRemark = Convert.ToInt32(winTable["remark"]);
        winRounds = Convert.ToInt32(winTable["wins"]);
        int winRet = Convert.ToInt32(winTable["ret"]);
        if (winRet == 0)
        {
            EnableButton(winBtn, true, DailyTaskType.Win);
        }
        else
        {
            EnableButton(winBtn, false, DailyTaskType.Win);
        }

        winName.Text = string.Format(Localization.instance.Get("daily_task_win_label_name"), winCount);
    }

    private void AnalyzeRoundChipsData(string data)
    {
        Debug.Log("AnalyzeRoundChipsData=" + data);
        Hashtable table = MiniJSON.jsonDecode(data) as Hashtable;
        if (table == null)
        {
            return;
        }

        int ret = Convert.ToInt32(table["ret"]);
        if (ret == 0)
        {
            // Only a ret of 0 reloads user info and resets; any other result leaves the panel and
            // button as they were.
            Global.reloadUserInfo();
            GameIPHONEMessageShowBoard.showBoard(string.Format(LangPack.getLang("get_chips_ok",""), table["golds"]));
            // Rest closes the panel and disables both buttons, so the other task's state shows
            // again only after reopening fetches a new list.
            Rest();
        }
    }

    private void AnalyzeWinChipsData(string data)
    {
        Debug.Log("AnalyzeWinChipsData=" + data);
        Hashtable table = MiniJSON.jsonDecode(data) as Hashtable;
        if (table == null)
        {
            return;
        }

        int ret = Convert.ToInt32(table["ret"]);
        if (ret == 0)
        {
            Global.reloadUserInfo();
            GameIPHONEMessageShowBoard.showBoard(string.Format(LangPack.getLang("get_chips_ok",""), table["golds"]));
            Rest();
        }
    }

    public void requestSuccessed(string responeStr, int requestTag)
    {
        // Dispatches on the tag given when the request was sent; an unknown tag is ignored.
        switch (requestTag)
        {
            case dailyTaskListReqTag:
                AnalyzeDailyTaskListData(responeStr);
                break;
            case roundChipsReqTag:
                AnalyzeRoundChipsData(responeStr);
                break;
            case winChipsReqTag:
                AnalyzeWinChipsData(responeStr);
                break;
        }
    }

    public void requestSuccessedTexture(Texture texture, int requestTag)
    {
    }

    /// <summary>
    /// Failures are ignored, so a failed list request leaves the dialog hidden.
    /// </summary>
    public void requestFail(int requestTag)
    {
    }
}
