/*
 * Shows the player's feedback conversation and sends new questions over HTTP. Start requests the
 * list. The list response destroys earlier rows and rebuilds answer and ask rows from a JSON
 * array, while a send response adds the reply and the asked text as new rows. Both responses
 * arrive through the BGIRequestResult callbacks and are told apart by request tag. genFeedBackItem
 * spawns each row and names it from a shared counter that only counts down, so rows created later
 * carry smaller names.
 */
using UnityEngine;
using System.Collections;
using GardeVio.PelteNo;

public class FPFeedBackDr :MonoBehaviour ,BGIRequestResult
{
    public GameObject InputObj;
    public GameObject feedBackItem;
    public UITable listGrid;


    /// <summary>
    /// Tag for the send-question request. Each tag must stay distinct, because requestSuccessed
    /// branches on it.
    /// </summary>
    private const int ReqCardFrTag = 1;

    private const int ReqFeedList = 2;



    private string msg = string.Empty;
    /// <summary>
    /// Used only to name spawned rows: it starts at 1111 and drops by one per row, so the first row
    /// created is named 1111, the name FPQuestionContentDr compares its parent against.
    /// </summary>
    private int questionCount = 1111;
    private int newAskCount = 1111;

    /// <summary>
    /// Tracks every row genFeedBackItem spawns, so a list refresh can destroy them all before
    /// rebuilding.
    /// </summary>
    public BetterList<FPQuestionItemDr> list = new BetterList<FPQuestionItemDr>();

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.LogWarning(responeStr);
        if (requestTag == ReqFeedList)
        {
            // Removes rows from any earlier list response, so a repeated fetch does not duplicate
            // the conversation.
            if (list.size > 0)
            {
                for (int i = 0; i < list.size; i++)
                {
                    DestroyImmediate(list[i].gameObject);
                }
                list.Clear();
            }
            ArrayList arg = MiniJSON.jsonDecode(responeStr) as ArrayList;
            float hHeight = 0;
            if (arg != null)
            {
                int count = arg.Count;
                // Walks the array from its last entry to its first and adds each entry's answer
                // row before its ask row. With two entries, the last entry's answer is named 1111
                // and its ask 1110, then the first entry's answer 1109 and its ask 1108.
                for (int i = count - 1; i >= 0; i--)
                {
                    Hashtable hs = arg[i] as Hashtable;
                    string ask = hs["ask"] as string;
                    string answer = hs["answer"] as string;
                    // A null or empty answer is replaced by the localized question_answer text, so
                    // every ask still gets a reply row.
                    if (answer == null || answer == string.Empty)
                    {//表示没有回答
                        
                        answer = LangPack.getLang("question_answer", string.Empty);
                        genFeedBackItem(answer, FPQuestionItemDr.FeedType.Ansewer, questionCount--);
                    }
                    else
                    {
                        genFeedBackItem(answer, FPQuestionItemDr.FeedType.Ansewer, questionCount--);                        
                    }
                   
                    genFeedBackItem(ask, FPQuestionItemDr.FeedType.Ask, questionCount--);
                   
                }
            }

        }
        else if (requestTag == ReqCardFrTag)
        {
            Hashtable ret = (Hashtable)MiniJSON.jsonDecode(responeStr);
            string state = ret["state"].ToString();
            // answer may be absent; null is carried to the check below instead of calling ToString
            // on it.
            string serverContent =ret["answer"]!=null? ret["answer"].ToString():null;
            // On state "1", a reply row is added and an alert shown, then the asked text is read
            // back from the input field as an ask row and the field is cleared. Any other state
            // only shows the question_newanswer message.
            if (state == "1")
            {
                if (serverContent != null && serverContent != string.Empty)
                {
                     
                    genFeedBackItem(serverContent, FPQuestionItemDr.FeedType.Ansewer, questionCount--);
                    FPAlertDialog.show(gameObject, "null", FPAlertDialog.AlertStyle.Message, serverContent);
                }
                else
                {
                    serverContent = LangPack.getLang("question_answer", string.Empty);
                    genFeedBackItem(serverContent, FPQuestionItemDr.FeedType.Ansewer, questionCount--);
                    FPAlertDialog.show(gameObject, "null", FPAlertDialog.AlertStyle.Message,  LangPack.getLang("question_newanswer", string.Empty));
                }
                // Reads the input field when the response arrives, so the row shows whatever the
                // field holds at that moment.
                genFeedBackItem(InputObj.GetComponent<UIInputExtend>().text, FPQuestionItemDr.FeedType.Ask, questionCount--);
                InputObj.GetComponent<UIInputExtend>().text = string.Empty;//Sucess.再重置
            }
            else
            {
                FPAlertDialog.show(gameObject, "null", FPAlertDialog.AlertStyle.Message,  LangPack.getLang("question_newanswer", string.Empty));
            }
        }
    }

    /// <summary>
    /// Only a failed send shows a warning. A failed list fetch is ignored and leaves the current
    /// rows in place.
    /// </summary>
    void BGIRequestResult.requestFail(int requestTag)
    {
        if (requestTag == ReqCardFrTag)
        {
            Debug.Log("FPMyBankBtDriver get content  fail!");
            FPAlertDialog.show(gameObject, "null", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang("sorry_fail", string.Empty));
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
        
    }

 

    // Use this for initialization
    void Start()
    {
        GetList();
    }

    /// <summary>
    /// Requests the conversation with the session key appended; the logged URL leaves the key out.
    /// </summary>
    void GetList()
    {        
            string url = Configs.HttpServerUrl + "/mobile/feedback.php?ac=list&sk=" + UserData.sessionKey;
            Debug.Log(Configs.HttpServerUrl + "/mobile/feedback.php?ac=list");
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqFeedList, 20f, false, false);       
    }
    /// <summary>
    /// Null or empty input shows the input_null message and sends nothing. Otherwise the text is
    /// URL-escaped and sent together with the bundle id, version and device type.
    /// </summary>
    void sendFeedback()
    {
        UIInputExtend input = InputObj.GetComponent<UIInputExtend>();
        string content = input.text;

        if (content == string.Empty || content == null)
        {//当内容为空
            FPAlertDialog.show(gameObject, "null", FPAlertDialog.AlertStyle.Message, LangPack.getLang("input_null", string.Empty));
        }
        else
        {
            string url = Configs.HttpServerUrl + "/mobile/feedback.php?ac=ask&ask=" + WWW.EscapeURL(content) + "&bundleid=" + Configs.bundleid + "&ver=" + Configs.version + "&device=" + Configs.devicetype + "&sk=" + UserData.sessionKey;

            Debug.Log(Configs.HttpServerUrl + "/mobile/feedback.php?ac=ask");

            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, ReqCardFrTag, 20f, false, false);       
        }

    }

    /// <summary>
    /// Spawns a row under listGrid from the feedBackItem prefab and strips the row's own UIPanel.
    /// It hooks the row to the UIDraggablePanel on the grid's parent and names it from the given
    /// number. feedType is set before content because the content setter picks the icon from
    /// feedType.
    /// </summary>
    void genFeedBackItem(string str, FPQuestionItemDr.FeedType feedType,int name)
    {
        GameObject item = NGUITools.AddChild(listGrid.gameObject, feedBackItem);
        DestroyImmediate(item.GetComponent<UIPanel>());
        FPQuestionItemDr component = item.GetComponent<FPQuestionItemDr>();
        component.feedType = feedType;
        component.content = str;
        float labelHeight=component.MaxHeight;
        item.GetComponent<UIDragPanelContents>().draggablePanel = listGrid.transform.parent.GetComponent<UIDraggablePanel>();
        item.transform.localScale = new Vector3(1,1, 1);
        item.transform.localPosition = new Vector3(0, 0, -1);
        item.name = name + string.Empty;
        list.Add(component);
    }
}
