/*
 * Drives one shop slot. ShowFPChinaPayItem must run first to store the item and fill the widgets.
 * After that, a click sends an order request to the native side through ExternalInterface,
 * choosing Alipay or SMS by the item's group icon. Replies come back as JSON strings to the
 * callbacks, which show a dialog on success. On the SMS path, the returned number and command are
 * kept in fields for SendSMS.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Runtime.CompilerServices;
using GardeVio.PelteNo;

public class FPChinaPayItemMgr : MonoBehaviour
{
    /// <summary>
    /// Sprite names for the vip badge, chosen by item.Vip.
    /// </summary>
    private const string vip1 = "vip_30";
    private const string vip2 = "vip_forever";
    private const string facePackage = "present_face";
    private const string bankFlag = "bank_flag";

    public GameObject bank;

    public GameObject desc;

    public GameObject face;

    public GameObject vip;

    public GameObject icon;

    public GameObject name;

    public GameObject price;

    private FPChinaPayItem chinaPayItem;

    /// <summary>
    /// These three are set by onPaySMSOrder from a successful SMS order reply.
    /// </summary>
    private string orderId;
    private string number;
    private string cmd;

    public void ShowFPChinaPayItem(FPChinaPayItem item)
    {
        chinaPayItem = item;
        bank.SetActive(item.HasBank);
        desc.GetComponent<UILabel>().Text = item.Description;
        // The face badge shows only when FacePackage is exactly 30.
        face.SetActive(true && item.FacePackage == 30);
        // Vip 0 picks vip_forever, 1 picks vip_30, and any other value hides the badge.
        if ( item.Vip == 0 )
            vip.GetComponent<UISprite>().spriteName = vip2;
        else if (item.Vip == 1)
            vip.GetComponent<UISprite>().spriteName = vip1;
        else 
            vip.SetActive(false);
        icon.GetComponent<UISprite>().spriteName = item.ItemIcon;
        // Resizes the icon to the native size of the sprite just set.
        icon.GetComponent<UISprite>().MakePixelPerfect();
        name.GetComponent<UILabel>().Text = item.Name;
        // The price string is shown as whole units, so "6" becomes "RMB 6.00".
        price.GetComponent<UILabel>().Text = "RMB " + item.Price + ".00";
    }

    /// <summary> 购买人民币道具 
    /// </summary>
    public void OnClick()
    {
        // Relies on chinaPayItem having been set by ShowFPChinaPayItem. Alipay orders carry the
        // callback URL; SMS orders carry the request URL plus the paycode.
        if (chinaPayItem.Icon == "alipay")
        {
            ExternalInterface.callExtern((int)ExternalInterface.EVENT_ID.COMMON_ALIPAY_GETORDER, new ExternalInterfaceCallback(onAlipayFinish), MiniJSON.jsonEncode(DataUtil.Hash(
                "ProductName", chinaPayItem.Name,
                "Price", chinaPayItem.Price,
                "ProductID", chinaPayItem.PayId,
                "uid", HallInfo.instance.player.uid,
                "url", chinaPayItem.CallbackUrl,
                "icon", chinaPayItem.Icon
            )));
        }
        else
        {
            ExternalInterface.callExtern((int)ExternalInterface.EVENT_ID.CHINA_SMS_GETORDER,
                new ExternalInterfaceCallback(onPaySMSOrder), MiniJSON.jsonEncode(DataUtil.Hash("ProductName",
                    chinaPayItem.Name, "Price", chinaPayItem.Price,"ProductID", chinaPayItem.PayId,
                    "uid", HallInfo.instance.player.uid, "url", chinaPayItem.RequestUrl,
                    "icon", chinaPayItem.Icon, "paycode", chinaPayItem.PayCode)));
        }
    }
    
    private void onAlipayFinish(string data)
    {
        Hashtable respText = MiniJSON.jsonDecode(data) as Hashtable;
        // Only a decoded object with status 0 counts as success; any other reply is dropped
        // without a message.
        if (respText != null && respText.ContainsKey("status") && Convert.ToInt32(respText["status"]) == 0)
        {
            Global.reloadUserInfo();
            GameObject go = FPAlertDialog.show(gameObject, string.Empty, FPAlertDialog.AlertStyle.Message, "您购买"+chinaPayItem.Name+"成功\n请查看您的账户");
            // Each dialog in this class is placed at local z -250 after it is shown.
            Vector3 temp = go.transform.localPosition;
            temp.z = -250;
            go.transform.localPosition = temp;
        }
    }

    private void SendSMS()
    {
        // Both values come only from a successful SMS order reply; until then nothing is sent.
        if (number != null && cmd != null)
        {
            ExternalInterface.callExtern((int)ExternalInterface.EVENT_ID.SEND_MSG,
                new ExternalInterfaceCallback(onSendSMSFinish),
                MiniJSON.jsonEncode(DataUtil.Hash("sms_number", number, "sms_content", cmd)));
        }
    }

    public void onPaySMSOrder(string data)
    {
        Hashtable respText = MiniJSON.jsonDecode(data) as Hashtable;
        if (respText != null && respText.ContainsKey("status"))
        {
            // Status is compared as text: "0" means an order was created and its SMS details
            // returned, and "000" shows a completed-purchase message. Any other status shows
            // nothing.
            if (respText["status"].ToString() == "0")
            {
                Hashtable result = respText["result"] as Hashtable;
                // Without a result object, the previous number and command are kept.
                if (result != null)
                {
                    orderId = result["OrderId"].ToString();
                    number = result["number"].ToString();
                    cmd = result["cmd"].ToString();
                }

                // The dialog is given the name "SendSMS", the same as the private method that
                // sends the stored command.
                GameObject go = FPAlertDialog.show(gameObject, "SendSMS", FPAlertDialog.AlertStyle.Message, "购买"+chinaPayItem.Name+"需要扣除花费"+chinaPayItem.Price+"元\n请点击确定按钮购买\n请注意查看邮件");
                Vector3 temp = go.transform.localPosition;
                temp.z = -250;
                go.transform.localPosition = temp;
            }
            else if (respText["status"].ToString() == "000")
            {
                GameObject go = FPAlertDialog.show(gameObject, string.Empty, FPAlertDialog.AlertStyle.Message, "购买成功过请注意查看邮件,\n长时间未得到筹码请联系客户.");
                Vector3 temp = go.transform.localPosition;
                temp.z = -250;
                go.transform.localPosition = temp;
            }
        }
    }

    public void onSendSMSFinish(string data)
    {
    }
}
