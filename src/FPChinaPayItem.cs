/*
 * Holds one purchasable offer from the domestic shop reply. AddInfoToList fills it, copying the
 * group-level channel, icon and URLs into each item. FPChinaPayItemMgr then reads it to draw a
 * slot and to choose the payment path.
 */
using UnityEngine;

public class FPChinaPayItem
{
    private string channel;
    private string icon;
    private string requestUrl;
    private string callbackUrl;
    private string payId;
    private string price;
    private string golds;
    private string itemIcon;
    private string name;
    private string description;
    /// <summary>
    /// Stays 0 when the reply has no extra object, and FPChinaPayItemMgr shows 0 with the
    /// vip_forever sprite.
    /// </summary>
    private int vip;
    private bool hasBank;
    private int facePackage;
    /// <summary>
    /// Left null when the item has no paycode; only the SMS purchase path sends it.
    /// </summary>
    private string payCode;

    public FPChinaPayItem ()
    {
	}

    public string PayId
    {
        get {return payId;}
        set {payId = value;}
    }

    public string Price
    {
        get {return price;}
        set {price = value;}
    }
    
    public string Golds
    {
        get {return golds;}
        set {golds = value;}
    }
    
    public string ItemIcon
    {
        get {return itemIcon;}
        set {itemIcon = value;}
    }
    
    public string Name
    {
        get {return name;}
        set {name = value;}
    }
    
    public string Description
    {
        get {return description;}
        set {description = value;}
    }
    
    public int Vip
    {
        get {return vip;}
        set {vip = value;}
    }
    
    public bool HasBank
    {
        get {return hasBank;}
        set {hasBank = value;}
    }
    
    public int FacePackage
    {
        get {return facePackage;}
        set {facePackage = value;}
    }

    public string Channel
    {
        get {return channel;}
        set {channel = value;}
    }

    /// <summary>
    /// This is the group's icon, not the item's; the value "alipay" selects the Alipay purchase
    /// path on click.
    /// </summary>
    public string Icon
    {
        get {return icon;}
        set {icon = value;}
    }

    public string RequestUrl
    {
        get {return requestUrl;}
        set {requestUrl = value;}
    }

    public string CallbackUrl
    {
        get {return callbackUrl;}
        set {callbackUrl = value;}
    }

    public string PayCode
    {
        get {return payCode;}
        set {payCode = value;}
    }
}
