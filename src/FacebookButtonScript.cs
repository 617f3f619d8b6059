/*
 * LockAccountManager decodes a JSON account-lock notice, shows its action text under a localized
 * error in a hall alert, then keeps the state, nickname and uid in static fields.
 * FacebookButtonScript starts the Facebook login on press, unless the device reports no network.
 */
using UnityEngine;
using System.Collections;

public class LockAccountManager
{
	public static string uid = string.Empty;
	public static string nickName = string.Empty;
	public static string state = string.Empty;
	public static void toShowLockTip(string strin)
	{
		Hashtable HashStr = MiniJSON.jsonDecode(strin) as Hashtable;
		// A Hashtable returns null for a missing key, so each ToString in this method needs its
		// key present in the JSON.
		string action = HashStr["action"].ToString();
		
		
		FPAlertDialog.showForHall(LoginSceneManager.onlyone.gameObject, "CommentUrl", FPAlertDialog.AlertStyle.Message, Localization.instance.Get("accounterror")+"\n"+action, true);
		
		
		state   = HashStr["state"].ToString();
		nickName= HashStr["nickname"].ToString();
		uid     = HashStr["uid"].ToString();
		
	}
}

public class FacebookButtonScript : MonoBehaviour {
	
	void OnPress(bool isDown)
	{
		if (isDown)
		{
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                FPAlertDialog.show(gameObject, "ShowNonNetWork", FPAlertDialog.AlertStyle.Message, LangPack.getLang("none_network", string.Empty), true);
            }
            else 
            {
                FacebookPlugin.login();
            }

		}
	}

    void ShowNonNetWork()
    {

    }
}
