/*
 * Runs the novice-offer purchase panel. Start fills the labels from UserData, grays out the
 * recharge button outside the novice period and requests the shop list. The reply comes back
 * through the BGIRequestResult callbacks, and analyzeBuyList turns its "regthirtypay" array into
 * FPPayItem objects in FPanelData.RegthirtyPay while revealing one price slot per item. An
 * OnClickPay handler must run before OnClickRecharge, since it sets _fpPayItem. Payway "1" then
 * hands the item to native code, whose JSON reply arrives in onPayFinish.
 */
using UnityEngine;
using System;
using System.Collections;
using obtarix.framework.data;
using GardeVio.Social;
using GardeVio.PelteNo;



public class NovicevPanel : MonoBehaviour, BGIRequestResult {


    /// <summary>
    /// The three arrays are parallel: index i of each shows list item i, and the parent of
    /// payPrice[i] is the slot that is hidden or shown as a whole.
    /// </summary>
    public GameObject[] payDesc = new GameObject[3];
    public GameObject[] payPrice = new GameObject[3];
    public GameObject[] payOldPrice = new GameObject[3];

    public GameObject noviceInfo;
    public GameObject titleWord;

    public GameObject selected;
    public GameObject leftTime;

    public GameObject rechargeBtnBg;

    private const int FPBuyREQTag = 1;

    /// <summary>
    /// Set by the OnClickPay handlers and read by OnClickRecharge, GuestBuyConfirm and onPayFinish;
    /// it is null until a slot is chosen.
    /// </summary>
    private FPPayItem _fpPayItem;

    private string authurl;

    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag) {
        Debug.Log(responeStr);
        // Only the shop-list tag is parsed; responses with other tags are just logged.
        if (requestTag == FPBuyREQTag) {
            analyzeBuyList(responeStr);
        }
    }

    void BGIRequestResult.requestFail(int requestTag) {
        if (requestTag == FPBuyREQTag) {
            Debuger.log("FPEmail REQ  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag) {

    }

    void Start() {
        if (Base.IOS_IPAD || Base.PC) {
            gameObject.AddComponent("FPanelHelper");
        }
        selected.SetActive(false);
        // All slots start hidden and analyzeBuyList reveals only those it fills, so a slot without
        // a server item stays hidden.
        for (int i = 0; i < payPrice.Length; i++) {
            payPrice[i].transform.parent.gameObject.SetActive(false);
        }
        noviceInfo.GetComponent<UILabel>().text = "         " + UserData.NovicevInfo;

        if (!UserData.isNovicev) {
            rechargeBtnBg.GetComponent<UISprite>().spriteName = "Novice_btn_gray";
            // With the NGUI button components stripped from its parent, the grayed button no
            // longer responds to clicks.
            DestroyImmediate(rechargeBtnBg.transform.parent.gameObject.GetComponent<UIButton>());
            DestroyImmediate(rechargeBtnBg.transform.parent.gameObject.GetComponent<UIButtonScale>());
            DestroyImmediate(rechargeBtnBg.transform.parent.gameObject.GetComponent<UIButtonOffset>());
            DestroyImmediate(rechargeBtnBg.transform.parent.gameObject.GetComponent<UIButtonSound>());
            DestroyImmediate(rechargeBtnBg.transform.parent.gameObject.GetComponent<UIButtonMessage>());

            leftTime.GetComponent<UILabel>().maxLineCount = 2;
            leftTime.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
            leftTime.GetComponent<UILabel>().text = Localization.instance.Get("novicev_over");
        }
        else {
            // NovicevTime is divided by 86400, the seconds in a day, and one is added; e.g. 172800
            // gives 2 + 1 = 3.
            leftTime.GetComponent<UILabel>().text = string.Format(Localization.instance.Get("novicev_Time"), ((UserData.NovicevTime / 86400) + 1));
        }


        HappiStat.setPoint("BuyPanel", "open", "游戏操作");

        string authurl = Configs.HttpServerUrl + "/mobile/shop.php?ac=list&bundleid=" + Configs.bundleid + "&device=" + BGTools.GetDeviceLoginModel();
        print("Guest Http Login URL:" + authurl);
        // The session key is added only to the URL that is sent, not to the one printed above.
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, authurl + "&sk=" + UserData.sessionKey, FPBuyREQTag, 20f, false, false);
    }

    private void analyzeBuyList(string str) {
        Hashtable hash = MiniJSON.jsonDecode(str) as Hashtable;

        var payList = hash["regthirtypay"] as ArrayList;

        // A missing or non-array "regthirtypay" returns early, leaving every slot hidden and the
        // shared list untouched.
        if (payList == null) {
            return;
        }
        int length = payList.Count;
        // The shared list is cleared rather than appended to, so reopening the panel does not
        // duplicate items.
        if (FPanelData.RegthirtyPay != null) {
            FPanelData.RegthirtyPay.Clear();
        }
        else {
            FPanelData.RegthirtyPay = new ArrayList();
        }

        Hashtable tempmap = null;
        for (int i = 0; i < length; i++) {
            FPPayItem item = new FPPayItem();
            //Copy Object
            if (tempmap == null) {
                // The field map is built from the first item only and reused for every later copy.
                tempmap = obtarix.framework.utils.ObjectUtils.getMapList(item);
            }
            obtarix.framework.utils.ObjectUtils.copyValues(payList[i], item, tempmap, false);
            //pay方式、pay标识、符号
            Debug.Log(string.Format("{0},{1},{2}", item.payway, item.paykey, item.symbol));
            // The server's symbol is only logged; "$" replaces it before anything is shown.
            item.symbol = "$";
            FPanelData.RegthirtyPay.Add(item);
            payPrice[i].transform.parent.gameObject.SetActive(true);
            payDesc[i].GetComponent<UILabel>().text = item.name;
            payOldPrice[i].GetComponent<UISysFontLabel>().Text = item.symbol + item.omoney;
            payPrice[i].GetComponent<UISysFontLabel>().Text = item.symbol + item.money;

        }
    }

    /// <summary>
    /// Scales realMoney by oldMoney / money and rounds to a whole number: money "10", oldMoney "30"
    /// and realMoney "5" give 30 / 10 × 5 = "15". Each string must parse as a float.
    /// </summary>
    public static string genOldMoney(string money, string oldMoney, string realMoney) {
        float Money = float.Parse(money);
        float OldMoney = float.Parse(oldMoney);
        float origin_money = float.Parse(realMoney);
        string modifyMoney = (OldMoney / Money * origin_money).ToString("0");
        return modifyMoney;
    }

    /// <summary>
    /// Moves the highlight to the first slot's x of -175 (the other handlers use 0 and 175) and
    /// selects list item 0. If _fpPayItem is still null afterwards, a warning shows and the
    /// highlight is hidden again.
    /// </summary>
    public void OnClickPay1() {
        selected.SetActive(true);
        selected.transform.localPosition = new Vector3(-175f, -45f, 0);
        if (FPanelData.RegthirtyPay != null) {
            _fpPayItem = FPanelData.RegthirtyPay[0] as FPPayItem;
        }
        if (_fpPayItem == null) {
            FPAlertDialog.show(gameObject, null, FPAlertDialog.AlertStyle.Warnning, Localization.instance.Get("novicev_no_pay"), true);
            selected.SetActive(false);
        }
    }

    public void OnClickPay2() {
        selected.SetActive(true);
        selected.transform.localPosition = new Vector3(0, -45f, 0);
        if (FPanelData.RegthirtyPay != null) {
            _fpPayItem = FPanelData.RegthirtyPay[1] as FPPayItem;
        }
        if (_fpPayItem == null) {
            FPAlertDialog.show(gameObject, null, FPAlertDialog.AlertStyle.Warnning, Localization.instance.Get("novicev_no_pay"), true);
            selected.SetActive(false);
        }
    }

    public void OnClickPay3() {
        selected.SetActive(true);
        selected.transform.localPosition = new Vector3(175f, -45f, 0);
        if (FPanelData.RegthirtyPay != null) {
            _fpPayItem = FPanelData.RegthirtyPay[2] as FPPayItem;
        }
        if (_fpPayItem == null) {
            FPAlertDialog.show(gameObject, null, FPAlertDialog.AlertStyle.Warnning, Localization.instance.Get("novicev_no_pay"), true);
            selected.SetActive(false);
        }
    }

    public void OnClickRecharge() {
        if (_fpPayItem == null) {
            FPAlertDialog.show(gameObject, null, FPAlertDialog.AlertStyle.Warnning, Localization.instance.Get("novicev_no_chooce_msg"), true);
            return;
        }
        string tempname = UserData.configs["MobileGuestNotice"] as string;

        bool isForbid = false;
        // isForbid checks whether the MobileGuestNotice config string names this platform: IPAD
        // for iPad and PC, IPHONE for iPhone, ANDROID otherwise.
        if (Base.IOS_IPAD || Base.PC) { //IPAD+MAC
            isForbid = tempname.IndexOf("IPAD") >= 0;
        }
        else if (Base.IOS_IPHONE) { //IPHONE
            isForbid = tempname.IndexOf("IPHONE") >= 0;
        }
        else {  //ANDROID
            isForbid = tempname.IndexOf("ANDROID") >= 0;
        }

        // Payway "0" shows the item's name and purpose in a message dialog, "1" starts the native
        // purchase, and any other value does nothing.
        if (_fpPayItem.payway == "0") {
            FPAlertDialog.show(gameObject, "buyGoods", FPAlertDialog.AlertStyle.Message, _fpPayItem.name + "\n" + _fpPayItem.purpose);
        }
        else if (_fpPayItem.payway == "1") {
            GuestBuyConfirm();
        }

    }

    public void onPayFinish(String data) {
        Hashtable data_hs = MiniJSON.jsonDecode(data) as Hashtable;
        // Only a "status" of "0" counts as success; anything else leaves the panel open with no
        // message. On success the dialog is moved to z -600, user info is reloaded and the panel
        // is destroyed.
        if (data_hs.ContainsKey("status") && (data_hs["status"].ToString() == "0")) {
            GameObject msgdialog = FPAlertDialog.show(this.gameObject, "buy", FPAlertDialog.AlertStyle.Message, _fpPayItem.name + LangPack.getLang("pay_success", string.Empty));
            Vector3 tempVector3 = msgdialog.transform.localPosition;
            tempVector3.z = -600f;
            msgdialog.transform.localPosition = tempVector3;
            Global.reloadUserInfo();

            DestroyImmediate(this.gameObject);
        }
    }

    void GuestBuyConfirm() {
        authurl = Configs.HttpServerUrl + "/mobile/payandroid.php?";
        // productid and authurl must be set before PayItemInfoToPhone, which reads both.
        _fpPayItem.productid = _fpPayItem.paykey;
        PayItemInfoToPhone();
    }

    /// <summary>
    /// 把充值信息传递到sdk项目去实现
    /// </summary>
    private void PayItemInfoToPhone() {
        // onPayFinish is passed as the callback, and the JSON carries the name, price, product id,
        // the player's uid and authurl.
        ExternalInterface.callExtern(7, onPayFinish,
            MiniJSON.jsonEncode(DataUtil.Hash("ProductName", _fpPayItem.name, "Price", _fpPayItem.money, "ProductID", _fpPayItem.productid, "uid", GardeVio.PelteNo.HallInfo.instance.player.uid, "url", authurl)));
    }



}
