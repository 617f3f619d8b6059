/*
 * Fetches the domestic shop catalogue once at start, turns its JSON into FPChinaPayItem lists held
 * in FPanelData, and lays them out in rows of three under two tabs, one for Alipay and one for SMS
 * payment. Awake must run before Start because it builds the request URL and reads the device's
 * mobile type. That type is reused as the card_type query value and as the JSON key of the SMS
 * group. When it equals the string "null", it also hides the SMS tab and skips SMS parsing. The
 * HTTP reply comes back through requestSuccessed, which routes it by tag to the parsing methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GardeVio.PelteNo;

public class FPBuyManager2China : MonoBehaviour, BGIRequestResult
{
    /// <summary>
    /// Tag sent with the shop request and checked in requestSuccessed, so only that reply is
    /// parsed.
    /// </summary>
    private const int buyChinaItemTag = 1;

    public UICheckbox alipayBtn;
    public UICheckbox smsBtn;

    public GameObject alipayList;
    public GameObject smsList;

    public GameObject alipayParent;
    public GameObject smsParent;

    public GameObject chinaPayItemRowPrefab;

    private string chinaShopUrl;
    /// <summary>
    /// The literal "null" marks a device without a mobile type; it is compared as a string, not
    /// against a null reference.
    /// </summary>
    private string mobileType = "null";
    void Awake ()
    {
        chinaShopUrl = Configs.HttpServerUrl + "/mobile/domestic_shop.php";
        mobileType = ExternalInterface.getMoblieType();

        if (mobileType == "null")
        {
            smsBtn.gameObject.SetActive(false);
        }
    }
    // Use this for initialization
    void Start ()
    {
        SendChinaShopReq();
    }

    /// <summary>
    /// Checkbox handler that acts only when the Alipay box is checked, so a call while it is
    /// unchecked changes nothing.
    /// </summary>
    public void ShowAlipay()
    {
        if (alipayBtn.isChecked)
        {
            alipayList.SetActive(true);
            smsList.SetActive(false);
        }
    }

    public void ShowSMSPay()
    {
        if (smsBtn.isChecked)
        {
            smsList.SetActive(true);
            alipayList.SetActive(false);
        }
    }

    private void PaintAlipayItems()
    {
        // Rows hold three items each, and the last row (index count - 1) takes the remainder. With
        // 7 items count is 3: rows 0 and 1 show items 0–5, and row 2 shows item 6 and hides slots
        // 1 and 2. When the count is a multiple of three, such as 6, the last row shows no item
        // and hides all three slots.
        int count = FPanelData.chinaAlipayItemList.Count / 3 + 1;

        for (int i = 0; i < count; i++)
        {
            GameObject rowObj = NGUITools.AddChild(alipayParent, chinaPayItemRowPrefab);
            if (i == count - 1)
            {
                for (int j = 0; j < FPanelData.chinaAlipayItemList.Count % 3; j++)
                {
                    // Item index is 3 * row + slot; the row prefab must contain children named
                    // ChinaPayItem0 to ChinaPayItem2 that carry FPChinaPayItemMgr.
                    rowObj.transform.Find("ChinaPayItem" + j).GetComponent<FPChinaPayItemMgr>().ShowFPChinaPayItem(FPanelData.chinaAlipayItemList[3 * i + j]);
                }
                for (int j = FPanelData.chinaAlipayItemList.Count % 3; j < 3; j++)
                {
                    rowObj.transform.Find("ChinaPayItem" + j).gameObject.SetActive(false);
                }
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    rowObj.transform.Find("ChinaPayItem" + j).GetComponent<FPChinaPayItemMgr>().ShowFPChinaPayItem(FPanelData.chinaAlipayItemList[3 * i + j]);
                }
            }
        }

        // Asks the UIGrid to lay out the rows just added.
        alipayParent.GetComponent<UIGrid>().repositionNow = true;
    }

    private void PaintSMSItems()
    {
        // Same three-per-row layout as the Alipay list, fed from the SMS list.
        int count = FPanelData.chinaSMSItemList.Count / 3 + 1;

        for (int i = 0; i < count; i++)
        {
            GameObject rowObj = NGUITools.AddChild(smsParent, chinaPayItemRowPrefab);
            if (i == count - 1)
            {
                for (int j = 0; j < FPanelData.chinaSMSItemList.Count % 3; j++)
                {
                    rowObj.transform.Find("ChinaPayItem" + j).GetComponent<FPChinaPayItemMgr>().ShowFPChinaPayItem(FPanelData.chinaSMSItemList[3 * i + j]);
                }
                for (int j = FPanelData.chinaSMSItemList.Count % 3; j < 3; j++)
                {
                    rowObj.transform.Find("ChinaPayItem" + j).gameObject.SetActive(false);
                }
            }
            else
            {
                for (int j = 0; j < 3; j++)
                {
                    rowObj.transform.Find("ChinaPayItem" + j).GetComponent<FPChinaPayItemMgr>().ShowFPChinaPayItem(FPanelData.chinaSMSItemList[3 * i + j]);
                }
            }
        }

        smsParent.GetComponent<UIGrid>().repositionNow = true;
    }

    public void SendChinaShopReq()
    {
        // The session key goes in the query as sk and the device's mobile type as card_type.
        String url = chinaShopUrl + "?sk=" + UserData.sessionKey + "&card_type=" + mobileType;
        Debug.Log("china shop url = " + chinaShopUrl + "?card_type=" + mobileType);
        // The response arrives asynchronously in requestSuccessed under buyChinaItemTag.
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, url, buyChinaItemTag);
    }

    private void AnalyzeChinaShopList(string data)
    {
        // A reply that does not decode to a JSON object is ignored, leaving the lists and rows
        // untouched.
        Hashtable respText = MiniJSON.jsonDecode(data) as Hashtable;
        if (respText == null)
        {
            return;
        }

        AnalyzeAlipayShopList(respText);
        // SMS items are parsed only for devices that reported a mobile type, matching the tab
        // hidden in Awake.
        if (mobileType != "null")
        {
            AnalyzeSMSShopList(respText);
        }
    }

    private void AnalyzeAlipayShopList(Hashtable hashtable)
    {
        // Only the "alipay" object is read here; if it is missing or not an object, the Alipay
        // list and rows stay as they were.
        Hashtable alipayList = hashtable["alipay"] as Hashtable;
        if (alipayList == null)
        {
            return;
        }

        AddInfoToList(alipayList, FPanelData.chinaAlipayItemList);
        PaintAlipayItems();
    }

    private void AnalyzeSMSShopList(Hashtable hashtable)
    {
        // The SMS group is keyed by the device's mobile type, so each type receives its own
        // offers.
        Hashtable smsList = hashtable[mobileType] as Hashtable;
        
        if (smsList == null)
        {
            return;
        }

        AddInfoToList(smsList, FPanelData.chinaSMSItemList);
        PaintSMSItems();
        // Selects the SMS tab once its rows are built, so devices with SMS offers open on that
        // tab.
        smsBtn.isChecked = true;
    }

    private void AddInfoToList(Hashtable hashtable, List<FPChinaPayItem> list)
    {
        // Clearing first means the list holds only this response's items.
        list.Clear();
        // channel and icon are required: a missing key gives null from the Hashtable and ToString
        // throws. request_url and callback_url are optional and stay null when absent.
        String channel = hashtable["channel"].ToString();
        String icon = hashtable["icon"].ToString();
        String url = null;
        String callbackUrl = null;
        if (hashtable["request_url"] != null)
        {
            url = hashtable["request_url"].ToString();
        }
        if (hashtable["callback_url"] != null)
        {
            callbackUrl = hashtable["callback_url"].ToString();
        }
        
        // Group-level values are copied into every item, so each FPChinaPayItem carries its own
        // channel, icon and URLs.
        ArrayList items = hashtable["items"] as ArrayList;
        if (items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Hashtable item = items[i] as Hashtable;
                // Entries that are not JSON objects are skipped; inside an object, payid, price,
                // golds, icon, name and description must all be present.
                if (item != null)
                {
                    FPChinaPayItem chinaPayItem = new FPChinaPayItem();
                    chinaPayItem.Channel = channel;
                    chinaPayItem.Icon = icon;
                    chinaPayItem.RequestUrl = url;
                    chinaPayItem.CallbackUrl = callbackUrl;
                    chinaPayItem.PayId = item["payid"].ToString();
                    chinaPayItem.Price = item["price"].ToString();
                    chinaPayItem.Golds = item["golds"].ToString();
                    chinaPayItem.ItemIcon = item["icon"].ToString();
                    chinaPayItem.Name = item["name"].ToString();
                    chinaPayItem.Description = item["description"].ToString();
                    if (item["paycode"] != null)
                    {
                        chinaPayItem.PayCode = item["paycode"].ToString();
                    }

                    Hashtable extra = item["extra"] as Hashtable;
                    if (extra != null)
                    {
                        // Convert.ToInt32 returns 0 for a missing key, so an absent vip reads as 0
                        // and an absent bank as false; HasBank is true only when bank equals 1.
                        chinaPayItem.Vip = System.Convert.ToInt32(extra["vip"]);
                        chinaPayItem.HasBank = System.Convert.ToInt32(extra["bank"]) == 1 ? true : false;
                        Hashtable props = extra["props"] as Hashtable;
                        if (props != null )
                        {
                            // face_package is read only inside extra.props; otherwise FacePackage
                            // keeps its default of 0.
                            chinaPayItem.FacePackage = System.Convert.ToInt32(props["face_package"]);
                        }
                    }

                    list.Add(chinaPayItem);
                }
            }
        }
    }

    #region BGIRequestResult implementation

    public void requestSuccessed (string responeStr, int requestTag)
    {
        // Replies with other tags are ignored, and the failure and texture callbacks below do
        // nothing.
        if (requestTag == buyChinaItemTag)
        {
            AnalyzeChinaShopList(responeStr);
        }
    }
    public void requestSuccessedTexture (Texture texture, int requestTag)
    {
    }
    public void requestFail (int requestTag)
    {
    }

    #endregion
}
