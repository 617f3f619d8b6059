/*
 * Offers a free VIP to a player who has none. checkGetVip decides whether to open the panel and
 * hides the tables while it is shown. A click sends one HTTP request, whatever reply or failure
 * comes back shows a message, and close removes the panel and shows the tables again.
 */
using System.Collections;
using GardeVio.PelteNo;
using UnityEngine;

public class HallGetVipControl : MonoBehaviour, BGIRequestResult
{

    /// <summary>
    /// True while the VIP panel opened by checkGetVip is on screen.
    /// </summary>
    public static bool showvip = false;
    public GameObject po;
    int oo = 0;
    bool isGetting = false;
    void Awake()
    {
        // Without an assigned panel root, the parent object is treated as the panel to destroy on
        // close.
        if (po == null)
        {
            po = gameObject.transform.parent.gameObject;
        }


    }

    /// <summary>
    /// Only tag 1 is checked: ret "0" reloads user info and shows success, and anything else shows
    /// failure. close runs for every tag.
    /// </summary>
    public void requestSuccessed(string responeStr, int requestTag)
    {
        if (requestTag == 1)
        {
            Hashtable jsonObject = MiniJSON.jsonDecode(responeStr) as Hashtable;
            string ret = jsonObject["ret"].ToString();
            if (ret == "0")
            {
                Global.reloadUserInfo();
                FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("getvip_success", string.Empty), true);
            }
            else
            {
                FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("getvip_fail", string.Empty), true);
            }
        }
        close();
    }

    public void requestSuccessedTexture(Texture texture, int requestTag)
    {
    }

    public void requestFail(int requestTag)
    {
        FPAlertDialog.show(gameObject, "success", FPAlertDialog.AlertStyle.Message, LangPack.getLang("getvip_fail", string.Empty), true);
        close();
    }

    /// <summary>
    /// po may be this object's parent, in which case this control is destroyed along with it.
    /// </summary>
    public void close()
    {
        TableShowController.showTables();
        Destroy(po);
        showvip = false;
    }

    /// <summary>
    /// isGetting blocks repeat clicks and is not cleared here, so each panel sends at most one
    /// request. The session key is passed in the query string.
    /// </summary>
    void OnClick()
    {
        if (isGetting)
        {
            return;
        }
        isGetting = true;
        BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/game/freeVip.php?sk=" +
            UserData.sessionKey, 1, 20f, false, false);
    }

    /// <summary>
    /// The panel opens only when the player has no VIP level and IsGetVip is not 1. It goes under
    /// the login root panel at (0, -15, -200).
    /// </summary>
    public static void checkGetVip()
    {
        if (HallInfo.instance.player.vip == 0 && HallInfo.instance.player.IsGetVip != 1)
        {
            TableShowController.hideTables();

            var go = Instantiate(Resources.Load("Vip_panel")) as GameObject;
            go.transform.parent = LoginSceneManager.rootPanel.transform;
            go.transform.localPosition = new Vector3(0f, -15f, -200f);
            go.transform.localScale = Vector3.one;
            showvip = true;
        }
        else
        {
            showvip = false;
        }
    }
}
