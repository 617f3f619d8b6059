/*
 * Drives one row of the owned-items list. Assigning workCardItem (or fpPayItem) fills the labels,
 * icon, remaining-days text and buy-button state, and sets buyType. A click then sends a use-item
 * or diamond-card request, tagged 1 or 2 according to buyType. analyzeData parses the reply and,
 * on success, credits the player and marks the card as used today. The setters read buyType
 * through getTypeName, so callers must set buyType before assigning an item.
 */
using System;
using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

public class FPMyToolItemDr : MonoBehaviour, BGIRequestResult
{
    /// <summary>
    /// chip is used only for display through fpPayItem; buyButtonOnClick acts only on workCard and
    /// diamondCard.
    /// </summary>
    public enum BuyType
    {
        chip,
        workCard,
        diamondCard,
        none
    }

    /// <summary>
    /// Two tags keep the request kinds apart, because analyzeData expects a different success state
    /// for each.
    /// </summary>
    private const int FPMyToolsREQTag = 1;
    private const int FPMyDiamondREQTag = 2;

    public GameObject Card_Icon;

    public GameObject Card_info;

    public GameObject Card_name;

    public GameObject Card_state;

    public GameObject Card_timeLen;

    private FPPayItem _fpPayItem;

    private FPWorkCardItem _workCardItem;
    public BuyType buyType = BuyType.none;

    void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
    {
        Debug.Log (responeStr);
        // Every successful reply, whatever its tag, goes to analyzeData.
        analyzeData (responeStr, requestTag);
    }

    void BGIRequestResult.requestFail (int requestTag)
    {
        // 1 is FPMyToolsREQTag; failures with other tags pass silently.
        if (requestTag == 1) {
            Debuger.log ("FPMyToolsREQTag REQ  fail!");
        }
    }

    void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
    {
    }

    public FPPayItem fpPayItem
    {
        get { return _fpPayItem; }
        set 
        { 
            _fpPayItem = value; 
            Card_info.GetComponent<UILabel> ().Text = _fpPayItem.purpose;
            Card_name.GetComponent<UILabel> ().Text = _fpPayItem.name;

            UIFilledSprite Card_Icon_spr = Card_Icon.GetComponent<UIFilledSprite> ();
            Card_Icon_spr.atlas = Card_Icon_spr.atlas;
            // The icon is chosen only when buyType is chip or workCard; with the default none the
            // sprite is left as it was.
            getTypeName (Card_Icon_spr);
            Card_Icon_spr.MakePixelPerfect ();
        }
    }

    public FPWorkCardItem workCardItem
    {
        get { return _workCardItem; }
        set 
        { 
            _workCardItem = value; 
            Card_info.GetComponent<UILabel> ().Text = _workCardItem.purpose;
            Card_name.GetComponent<UILabel> ().Text = _workCardItem.name;
            // Icon "10" marks a card with no time limit. Otherwise the label shows timelen plus
            // one day, so "4" reads as 5 remaining days.
            if (_workCardItem.icon == "10")
            {
                Card_timeLen.GetComponent<UILabel> ().Text = LangPack.getLang ("unlimited", "");
            }
            else
            {
                Card_timeLen.GetComponent<UILabel> ().Text = LangPack.getLang ("remain", "") + ((Convert.ToInt32 (_workCardItem.timelen) + 1).ToString ()) + LangPack.getLang ("day", "");
 
            }
            // An empty upid hides the buy button. Otherwise, today "0" keeps the button and hides
            // the state marker, and any other value hides the button and leaves Card_state as it
            // was.
            if (_workCardItem.upid == String.Empty)
            {
                transform.FindChild ("ButtonBuy").gameObject.SetActive (false);
            }
            else
            {
                if (_workCardItem.today == "0")
                {
                    Card_state.SetActive (false);
                }
                else
                {
                    transform.FindChild ("ButtonBuy").gameObject.SetActive (false);
                }
            }

            UIFilledSprite Card_Icon_spr = Card_Icon.GetComponent<UIFilledSprite> ();
            Card_Icon_spr.atlas = Card_Icon_spr.atlas;
            // icon must be numeric. Values above 700 are diamond cards, so "702" gives
            // diamond_card_green. Lower values go through getTypeName using the buyType set by the
            // caller, and buyType then becomes workCard.
            if (System.Convert.ToInt32 (_workCardItem.icon) > 700)
            {
                Card_Icon_spr.spriteName = GetDiamondCardIconName(_workCardItem.icon);
                buyType = BuyType.diamondCard;
            }
            else
            {
                getTypeName (Card_Icon_spr);
                buyType = BuyType.workCard;
            }
            
            Card_Icon_spr.MakePixelPerfect ();
        }
    }

    private string GetDiamondCardIconName(string index)
    {
        string iconName = null;
        // Unknown diamond indexes such as "705" fall back to the blue card.
        if (index == "701")
            iconName = "diamond_card_blue";
        else if (index == "702")
            iconName = "diamond_card_green";
        else if (index == "703")
            iconName = "diamond_card_orange";
        else if (index == "704")
            iconName = "diamond_card_purple";
        else
            iconName = "diamond_card_blue";
        return iconName;
    }

    private void getTypeName (UIFilledSprite icon)
    {
        // Reads the icon of whichever item matches buyType; int.Parse throws on a non-numeric
        // icon.
        int mid = 0;
        if (buyType == BuyType.chip)
        {
            mid = int.Parse (_fpPayItem.icon);
        }
        else if (buyType == BuyType.workCard)
        {
            mid = int.Parse (_workCardItem.icon);
        }
        else
        {
            return;
        }

        // Values 0–5 are chip sprites, 10–16 coloured pay cards and 20–21 expression packs.
        // Several cases set an empty name, and values not listed leave the sprite unchanged.
        switch (mid)
        {  
        case 0:
            icon.spriteName = "FPanel_chip0";
            break;
        case 1:  
            icon.spriteName = "FPanel_chip1";
            break;  
        case 2:  
            icon.spriteName = "FPanel_chip2";
            break; 
        case 3:  
            icon.spriteName = "FPanel_chip3";
            break;   
        case 4:  
            icon.spriteName = "FPanel_chip4";
            break;   
        case 5:  
            icon.spriteName = "FPanel_chip5";
            break; 
        case 6:  
            icon.spriteName = "FPanel_stone";
            break;   
        case 7:  
			icon.spriteName = "";
            break;  
        case 8:  
			icon.spriteName = "";
            break; 
        case 9:  
			icon.spriteName = "";
            break;   
        case 10:  
            icon.spriteName = "FPanel_Paycard_white";
            break;   
        case 11: 
            icon.spriteName = "FPanel_Paycard_blue";
            break;  
        case 12:  
            icon.spriteName = "FPanel_Paycard_green";
            break;   
        case 13:  
            icon.spriteName  = "FPanel_Paycard_yellow";
            break;   
        case 14:  
            icon.spriteName = "FPanel_Paycard_red";
            break; 
        case 15:  
            icon.spriteName  = "FPanel_Paycard_orange";
            break;   
        case 16:  
            icon.spriteName = "FPanel_Paycard_violet";
            break;   
        case 17:  
			icon.spriteName = "";
            break;  
        case 18:  
			icon.spriteName = "";
            break;   
        case 19:  
			icon.spriteName = "";
            break;      
        case 20:  
            icon.spriteName = "FPanel_expressions_pkg";
            break; 
        case 21:  
            icon.spriteName = "FPanel_expressions_pkgmac";
            break; 
        case 22:  
			icon.spriteName = "";
            break;        
        }
    }

    public void buyButtonOnClick ()
    {
        // chip and none do nothing on click.
        if (buyType == BuyType.workCard)
        {
            useTool();
        }
        else if (buyType == BuyType.diamondCard)
        {
            useMyDiamondCard();
        }
    }

    private void useTool ()
    {
        // Each request is a GET with the ids, device model and session key in the query;
        // analyzeData handles the reply under the matching tag.
        string url = Configs.HttpServerUrl + "/mobile/shop.php?ac=useprops&upid=" + _workCardItem.upid + "&pid=" + _workCardItem.pid + "&device=" + BGTools.GetDeviceLoginModel () + "&sk=" + UserData.sessionKey;
        Debug.Log (url);
        BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.TEXT, url, FPMyToolsREQTag);
    }

    private void useMyDiamondCard ()
    {
        string url = Configs.HttpServerUrl + "/main/purpose.php?ac=diamond&upid=" + _workCardItem.upid + "&pid=" + _workCardItem.pid + "&device=" + BGTools.GetDeviceLoginModel () + "&sk=" + UserData.sessionKey;
        Debug.Log (url);
        BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.TEXT, url, FPMyDiamondREQTag);
    }

    public void changeSprite (UIFilledSprite spr, UIAtlas atlas, string spriteName)
    {
        spr.atlas = atlas;
        spr.spriteName = spriteName;
    }

    public void analyzeData (String str, int reqTag)
    {
        Hashtable data = MiniJSON.jsonDecode (str) as Hashtable;
        String recvStr = data ["state"].ToString ();
        // Success codes differ by request: a use-item reply succeeds with state "1" and a diamond
        // reply with state "0". For example, state "0" on tag 1 shows the failure dialog.
        if ((recvStr == "1" && reqTag == FPMyToolsREQTag) || (recvStr == "0" && reqTag == FPMyDiamondREQTag))
        {
            String upid = data ["upid"].ToString ();
            String pid = data ["pid"].ToString ();
            
            // bonuscharms and bonuschips must be present and numeric; bonusstones is optional and
            // added only when present.
            int gCharms = int.Parse (data ["bonuscharms"].ToString ());
            long gChips = long.Parse (data ["bonuschips"].ToString ());
            if (data.ContainsKey ("bonusstones"))
            {
                HallInfo.instance.player.stones += int.Parse (data ["bonusstones"].ToString ());
            }
            // The row switches to its used state. The button hides and the state marker shows.
            // Setting today to "1" keeps the button hidden if the same item is assigned again.
            transform.FindChild ("ButtonBuy").gameObject.SetActive (false);
            Card_state.SetActive (true);
            // Local player totals are raised at once, then Global.reloadUserInfo is called.
            HallInfo.instance.player.charms += gCharms;
            HallInfo.instance.player.chip += gChips;
            _workCardItem.today = "1";
            Global.reloadUserInfo ();
        }
        else
        {
            // Any other state, or a state that does not match the tag, shows a warning with the
            // "failure" language text.
            FPAlertDialog.show (gameObject, "null", FPAlertDialog.AlertStyle.Warnning, LangPack.getLang ("failure", ""));
        }
    }
}
