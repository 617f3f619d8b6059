/*
 * On click, builds the help page URL from the language, game id 7, player uid, escaped nickname
 * and platform, and asks the current Android activity to open it through startFeedbackWebView.
 */
using UnityEngine;


public class HallsSupportsDr : MonoBehaviour {
	
	void OnClick(){
		int gid=0;
		gid = 7;

		string url = Configs.CyradorPokerUrl + "/index.php/mobile/help?lang=" + LangPack.GameSettingLang + "&gid=" + gid + "&uid=" + GardeVio.PelteNo.HallInfo.instance.player.uid + "&uname=" +WWW.EscapeURL(GardeVio.PelteNo.HallInfo.instance.player.nickname)+"&pf="+"facebook";
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("startFeedbackWebView", url);
	}
}
