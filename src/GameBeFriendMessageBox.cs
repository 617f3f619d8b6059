/*
 * Shows a popup with another player's profile: gold, level progress, win and loss counts, win rate
 * and avatar, plus one button that either sends a friend request or just closes the box. The
 * static factories create the box from a prefab under the login root panel and set either a uid,
 * or a username with a ret mode. Start runs before the box's first frame, so those fields are
 * already set when it builds the two HTTP requests. The answers come back through the
 * BGIRequestResult callbacks and fill the labels. The button ends in OnPress, which destroys the
 * box and clears the static reference so the next factory call builds a new one.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameBeFriendMessageBox : MonoBehaviour, BGIRequestResult
{
    public GameObject nameLabel;
    public GameObject goldLabel;
    public GameObject okLabel;
    public GameObject befrirendLabel;
    public GameObject LevelLabel;
    public GameObject expProgress;
    public GameObject expLabel;
    public GameObject winLabel;
    public GameObject loseLabel;
    public GameObject bankerGoldLabel;
    public GameObject winPLabel;
    public GameObject headBackground;
    public GameObject messageInfoLabel;

    public UIButtonHelper okButtonHelper;

    private int _uid;
    private string _username;

    /// <summary>
    /// The prefab is loaded from Resources once and reused by every later opening.
    /// </summary>
    private static GameObject gameBeFriendMessageBox;
    /// <summary>
    /// The open box, or null when none exists; createGameBeFriendMessageBox hands this back instead
    /// of building a second box.
    /// </summary>
    public static GameBeFriendMessageBox insance = null;
    /// <summary>
    /// At -1, Start leaves both labels as the prefab has them. At 0 it shows the befriend label and
    /// the button sends a request. At 1 it shows the ok label.
    /// </summary>
    private int _ret = -1;

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.Log(responeStr);
        // The server must send level, exps, rounds and wins as strings, because they are cast to
        // string and parsed. Golds only go through ToString.
        Hashtable userInfoHash = (Hashtable)MiniJSON.jsonDecode(responeStr);
        goldLabel.GetComponent<UILabel>().text = NumberUtil.formatAddDou(userInfoHash["golds"].ToString());
        goldLabel.GetComponent<UILabel>().MakePixelPerfect();
        nameLabel.GetComponent<UILabel>().text = (string)userInfoHash["nickname"];
        string nlevel = (string)userInfoHash["level"];
        long nexps = long.Parse((string)userInfoHash["exps"]);
        // The level bar is set only when the level table is loaded; otherwise the prefab's bar and
        // text stay.
        if (FPanelData.LevelsList != null)
        {
            Hashtable level = FPanelData.LevelsList[nlevel] as Hashtable;
            long curexp = Convert.ToInt64(level["exps"]);
            long upexp = Convert.ToInt64(level["up_exps"]);
            // Progress is the share of this level's up_exps already earned. For example, exps 1500
            // on a level starting at 1000 with up_exps 2000 gives 0.25, shown as "25%".
            float nprogress = (float)(nexps - curexp) / (float)upexp;
            // Rounding through a two-decimal string keeps the label at no more than two decimals
            // of a percent.
            nprogress = float.Parse(nprogress.ToString("0.00"));
            expLabel.GetComponent<UILabel>().text = (nprogress * 100) + "%";
            expProgress.GetComponent<UISlider>().sliderValue = nprogress;
        }

        LevelLabel.GetComponent<UILabel>().text = "Lv." + nlevel;
        messageInfoLabel.GetComponent<UILabel>().text = (string)userInfoHash["nickname"] + LangPack.getLang("makefriend", "");

        int rounds = int.Parse((string)userInfoHash["rounds"]);
        int wins = int.Parse((string)userInfoHash["wins"]);

        // Losses are not sent; they are counted as rounds minus wins.
        int losses = rounds - wins;
        winLabel.GetComponent<UILabel>().text = NumberUtil.formatAddDou((string)userInfoHash["wins"]);
        loseLabel.GetComponent<UILabel>().text = losses.ToString();
        bankerGoldLabel.GetComponent<UILabel>().text = NumberUtil.formatAddDou((string)userInfoHash["bosses"]);
        // For example, 7 wins in 20 rounds gives "35.00%". Zero rounds shows "0.00%" instead of
        // dividing by zero.
        winPLabel.GetComponent<UILabel>().text = (rounds > 0 ? (float)wins / (float)rounds * 100 : 0f).ToString("0.00") + "%";
    }

    /// <summary>
    /// Failures are ignored, so the labels keep their prefab text.
    /// </summary>
    void BGIRequestResult.requestFail(int requestTag)
    {
    }

    /// <summary>
    /// Adds the avatar as a new widget at the head background's x and y, with z -100 and a depth
    /// one above the background so it draws on top. It starts fully transparent and fades to alpha
    /// 1 over one second.
    /// </summary>
    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
        UITexture headTexture = NGUITools.AddWidget<UITexture>(gameObject);

        Vector3 LabelBackLocalPos = headBackground.transform.localPosition;
        headTexture.gameObject.transform.localPosition = new Vector3(LabelBackLocalPos.x, LabelBackLocalPos.y, -100f);
        headTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        headTexture.material.mainTexture = texure;
        headTexture.transform.localScale = new Vector3(50, 50, 0);
        headTexture.gameObject.transform.parent = this.gameObject.transform;
        headTexture.depth = headBackground.GetComponent<UISprite>().depth + 1;
        headTexture.alpha = 0;
        TweenAlpha.Begin(headTexture.gameObject, 1f, 1f);
    }

    void OnEnable()
    {
        okButtonHelper.clickListener += OnOkButtonClick;
    }

    void OnDisable()
    {
        okButtonHelper.clickListener -= OnOkButtonClick;
    }

    // Use this for initialization
    void Start()
    {
        // A username wins over a uid. Only the username factory sets it; the uid factory leaves it
        // null.
        if (_username != null)
        {
            // Both requests use tag 1. They are told apart by which callback answers: text or
            // texture.
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.UserInfo + "?type=username&username=" + _username, 1, 20f);
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrl + _username, 1, 20f);
        }
        else
        {
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.UserInfo + "?type=uid&uid=" + _uid, 1, 20f);
            BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.IMAGE, Configs.HttpServerAvatarUrlUid + _uid, 1, 20f);
        }

        if (_ret == 0)
        {
            okLabel.SetActive(false);
            befrirendLabel.SetActive(true);
        }
        else if (_ret == 1)
        {
            okLabel.SetActive(true);
            befrirendLabel.SetActive(false);
        }
    }

    /// <summary>
    /// Only mode 0 sends a friend request. Every click then closes the box.
    /// </summary>
    void OnOkButtonClick()
    {
        if (_ret == 0)
        {
            ByteSocketHanler.onlyone.GetComponent<SocketHandler>().sendBeFriend(_username);
        }

        OnPress(true);
    }

    /// <summary>
    /// Experience for a level, working on level minus one. Levels 1 and below give 0. For example,
    /// 5 becomes 4, giving (3/4+1)*100*4 = 400. Level 45 becomes 44, giving ((44-41)/4+2)*1000*44 =
    /// 88000.
    /// </summary>
    private long getexp(long nlevel)
    {
        long response = 0;
        --nlevel;
        if (nlevel > 0)
        {
            if (nlevel < 41)
            {
                response = ((nlevel - 1) / 4 + 1) * 100 * nlevel;
            }
            else
            {
                response = ((nlevel - 40 - 1) / 4 + 2) * 1000 * nlevel;
            }
        }

        return response;
    }

    public static void newGameBeFriendMessageBox(int uid)
    {
        createGameBeFriendMessageBox();
        insance._uid = uid;
    }

    /// <summary>
    /// The username box always gets a ret mode, which decides whether the button sends a friend
    /// request.
    /// </summary>
    public static void newGameBeFriendMessageBox(string username, int ret)
    {
        createGameBeFriendMessageBox();
        insance._username = username;
        insance._ret = ret;
    }

    /// <summary>
    /// Destroys the static instance rather than this object by itself, then clears the reference.
    /// </summary>
    private void OnPress(bool pres)
    {
        if (insance != null)
        {
            Destroy(insance.gameObject);
            insance = null;
        }
    }

    /// <summary>
    /// An open box is returned as it is, and the callers then overwrite its fields. Start, which
    /// reads them, runs only once for each instance.
    /// </summary>
    private static GameBeFriendMessageBox createGameBeFriendMessageBox()
    {
        if (insance != null)
        {
            return insance;
        }

        if (gameBeFriendMessageBox == null)
        {
            gameBeFriendMessageBox = Resources.Load("GameBeFriendMessageBox") as GameObject;
        }

        // The z of -200 is set again as a local position after the box is placed under the root
        // panel, so it sits in front in that panel's space.
        insance = (GameObject.Instantiate(gameBeFriendMessageBox, new Vector3(0, 0, -200), Quaternion.identity) as GameObject).GetComponent<GameBeFriendMessageBox>();

        insance.name = "GameBeFriendMessageBox";
        insance.transform.parent = LoginSceneManager.rootPanel.transform;
        insance.transform.localScale = new Vector3(1, 1, 1);
        insance.transform.localPosition = new Vector3(0, 0, -200);
        return insance;
    }
}
