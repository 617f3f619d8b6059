/*
 * Shows a discount purchase panel with three rows. Start requests the shop list over HTTP, and the
 * success callback parses the JSON into FPPayItem entries that it stores in
 * FPanelData.ActivitiesPay and writes into the rows. A row button puts its entry in _fpPayItem,
 * and OnClickRecharge then either shows a message dialog (payway "0") or, for payway "1", passes
 * the product details as JSON to an external call. In the external call's reply, a status of "0"
 * shows a success dialog, reloads user info and destroys the panel.
 */
using System.Collections;
using obtarix.framework.utils;
using UnityEngine;
using System;
using GardeVio.PelteNo;


public class DiscountPanel : MonoBehaviour, BGIRequestResult
{
	/// <summary>
	/// Start passes this tag with the list request, and both result callbacks switch on it to route
	/// the reply.
	/// </summary>
	private const int FPBuyREQTag = 1;
	/// <summary>
	/// Null until a row button is clicked, and OnClickRecharge checks for that.
	/// </summary>
	private FPPayItem _fpPayItem;//充值条目
    /// <summary>
    /// Set by GuestBuyConfirm and sent as "url" in PayItemInfoToPhone.
    /// </summary>
    private string authurl;
	/// <summary>
	/// Entry i of these three arrays forms the row for the i-th list item.
	/// </summary>
	public GameObject[] payDesc = new GameObject[3];
	public GameObject[] payPrice = new GameObject[3];
	public GameObject[] payOldPrice = new GameObject[3];
    
    void BGIRequestResult.requestSuccessed(string responeStr, int requestTag)
    {
        Debug.Log(responeStr);
        switch (requestTag)
        {
            case FPBuyREQTag:    //打开界面
                analyzeBuyList(responeStr);
                break;
        }
    }

    void BGIRequestResult.requestFail(int requestTag)
    {
        switch (requestTag)
        {
            case FPBuyREQTag:    //打开界面
                Debuger.log("FPEmail REQ  fail!");
                break;
        }
    }

    void BGIRequestResult.requestSuccessedTexture(Texture texure, int requestTag)
    {
    }

    void Start()
    {
        if (Base.IOS_IPAD || Base.PC)
            gameObject.AddComponent("FPanelHelper");
        for (int i = 0; i < payPrice.Length; i++)
        {
            
        }
        HappiStat.setPoint("BuyPanel", "open", "游戏操作");
        string url;
        url = Configs.HttpServerUrl + "/mobile/shop.php?ac=list" + "&bundleid=" + Configs.bundleid + "&device=" + BGTools.GetDeviceLoginModel() + "&sk=" + UserData.sessionKey;
        // Cuts the URL before "&sk=" so the session key stays out of the log.
        print("Guest Http Login URL:" + url.Substring(0, url.IndexOf("&sk=")));
        // The reply arrives at requestSuccessed or requestFail with FPBuyREQTag.
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, FPBuyREQTag, 20f, false, false);
    }

    /// <summary>
    /// 解析支付列表
    /// </summary>
    /// <param name="str"></param>
    private void analyzeBuyList(string str)
    {
        Hashtable http = MiniJSON.jsonDecode(str) as Hashtable;
        ArrayList buyList = http["chip_consumption"] as ArrayList;
        // Returns before clearing, so a reply without a "chip_consumption" array keeps the earlier
        // list.
        if (buyList == null) return;
        int count = buyList.Count;
        if (FPanelData.ActivitiesPay != null)
            FPanelData.ActivitiesPay.Clear();
        else
            FPanelData.ActivitiesPay = new ArrayList();

        Hashtable map = null;
        
        for (int i = 0; i < count; i++)
        {
            FPPayItem sh = new FPPayItem();
			
            // The field map is built once from the first item and reused, since every item is an
            // FPPayItem.
            if(map == null) map = ObjectUtils.getMapList(sh);
            ObjectUtils.copyValues(buyList[i], sh, map, false);
			Debug.Log(string.Format("{0},{1},{2}",sh.payway,sh.paykey,sh.symbol));
			
            // Replaces the symbol copied from the server, so every price shows "$".
            sh.symbol = "$";
            FPanelData.ActivitiesPay.Add(sh);
            // The price object's grandparent is the row container shown for this item.
            payPrice[i].transform.parent.parent.gameObject.SetActive(true);
            payDesc[i].GetComponent<UILabel>().text = sh.name;
            payOldPrice[i].GetComponent<UISysFontLabel>().Text = sh.symbol + sh.omoney;
            payPrice[i].GetComponent<UISysFontLabel>().Text = sh.symbol + sh.money;
        }
    }

    public string genOldMoney(string money,string oldMoney,string realMoney)
    {
        // Scales realMoney by the ratio oldMoney/money and rounds it to a whole number; money
        // "10", oldMoney "15" and realMoney "20" give 1.5 × 20 = "30".
        float multiple = (float.Parse(oldMoney) / float.Parse(money));
        return (multiple * float.Parse(realMoney)).ToString("0");
    }

    /// <summary>
    /// Indexes match the row order from analyzeBuyList; if the list is null, _fpPayItem keeps its
    /// previous value.
    /// </summary>
    public void OnClickPay1() { if (FPanelData.ActivitiesPay != null) _fpPayItem = FPanelData.ActivitiesPay[0] as FPPayItem; this.OnClickRecharge(); }
    public void OnClickPay2() { if (FPanelData.ActivitiesPay != null) _fpPayItem = FPanelData.ActivitiesPay[1] as FPPayItem; this.OnClickRecharge(); }
    public void OnClickPay3() { if (FPanelData.ActivitiesPay != null) _fpPayItem = FPanelData.ActivitiesPay[2] as FPPayItem; this.OnClickRecharge(); }

    //充值
    public void OnClickRecharge()
    {
        if (_fpPayItem == null)
        {
            FPAlertDialog.show(gameObject, null, FPAlertDialog.AlertStyle.Warnning, Localization.instance.Get("novicev_no_chooce_msg"), true);
            return;
        }

        // Checks whether the platform name appears in the configured notice string.
        string mobileGustNotice = UserData.configs["MobileGuestNotice"] as string;
        bool useable = false;
        if (Base.IOS_IPAD||Base.PC)
            useable = mobileGustNotice.IndexOf("IPAD") >= 0;
        else if (Base.IOS_IPHONE)
            useable = mobileGustNotice.IndexOf("IPHONE") >= 0;
        else
            useable = mobileGustNotice.IndexOf("ANDROID") >= 0;

        //支付宝充值
        if (_fpPayItem.payway == "0")
        {
            // Payway "0" only shows the item's name and purpose in a dialog named "buyGoods".
            FPAlertDialog.show(gameObject, "buyGoods", FPAlertDialog.AlertStyle.Message, _fpPayItem.name + "\n" + _fpPayItem.purpose);
        }

        //手机充值
        if (_fpPayItem.payway == "1")
        {
            GuestBuyConfirm();
        }
    }

    public void onPayFinish(string data)
    {
        Hashtable http = MiniJSON.jsonDecode(data) as Hashtable;
        // A missing status or any value other than "0" leaves the panel open.
        if (http.ContainsKey("status")) {
            if (http["status"].ToString() == "0") {
                GameObject go = FPAlertDialog.show(gameObject, "buy", FPAlertDialog.AlertStyle.Message, _fpPayItem.name + LangPack.getLang("pay_success", string.Empty));
                Vector3 v = go.transform.localPosition;
                v.z = -600;
                go.transform.localPosition=v;

                // Reloads user info before the panel destroys itself, so the purchase shows up.
                Global.reloadUserInfo();
                DestroyImmediate(gameObject);
            }
        }
    }
	
	private void GuestBuyConfirm() {
        authurl = Configs.HttpServerUrl + "/mobile/validateaction.php?";
        authurl = Configs.HttpServerUrl + "/mobile/payandroid.php?";
        // The external call sends paykey as ProductID.
        _fpPayItem.productid = _fpPayItem.paykey;
        PayItemInfoToPhone();
	}
	
	private void PayItemInfoToPhone() {
        // Sends the item name, price, product id, player uid and authurl as JSON; the reply comes
        // back to onPayFinish.
        ExternalInterface.callExtern(7, new ExternalInterfaceCallback(onPayFinish),
			MiniJSON.jsonEncode(DataUtil.Hash("ProductName", _fpPayItem.name, 
		                                          "Price", _fpPayItem.money, 
		                                          "ProductID", _fpPayItem.productid, 
		                                          "uid", HallInfo.instance.player.uid, 
		                                          "url", authurl)));		
	}
}
