/*
 * Lays out the main login screen's buttons from locale data, using its own button column. Awake
 * always sets UserData.isAutoShowNovicev. It then queries the native side through
 * ExternalInterface.callExtern id 20, but only while the static currentCountry is NONE.
 * handleLocale saves a default language when none is stored and applies handleOtherCountryLayout
 * with login_button "1". Each layout method reads login_button and records the country. When a
 * Cyrador account exists, the layout moves that login button into the guest button's position and
 * hides the guest button.
 */
using UnityEngine;
using System.Collections;
using System;

public class LocaleManager : MonoBehaviour 
{
	public enum Country{
		NONE,//本能状态，未赋值
		CHINA,
		OTHER,
	}
	public GameObject facebookButton;
	public GameObject tencentWeiBoButton;
	public GameObject sinaWeiBoButton;
	public GameObject guestButton;
	public GameObject line;
	public GameObject cyradorLoginButton;
	public GameObject helpButton;
	public GameObject settingsButton;
	
	public static Country currentCountry = Country.NONE;
	// Use this for initialization
	void Awake ()
	{
	     // Set before the early return, so it runs on every Awake even when the locale is already
	     // known.
	     UserData.isAutoShowNovicev = true;
		if(currentCountry != Country.NONE)
		{
			return;
		}
		ExternalInterface.callExtern(20,handleLocale);
	}

	public void handleLocale(string jsonStr)
	{
		Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa="+jsonStr);
		Hashtable data = MiniJSON.jsonDecode (jsonStr) as Hashtable;
		string COUNTRY = "China";
		string lang = LangPack.GameSettingLang;
		string country_code = data["langareacode"].ToString();
		// The reply must contain langareacode and appleLang; a missing key makes ToString throw.
		string appleLang = data["appleLang"].ToString();
		
		// Only an empty saved language is replaced, and both appleLang branches choose "TW" and
		// Locale.zh_TW.
		if(string.IsNullOrEmpty(lang)){
			if(appleLang.Equals("zh-Hans")){
				Localization.instance.currentLanguage = "TW";
				LangPack.GameSettingLang =Locale.zh_TW;
			}else{
				Localization.instance.currentLanguage = "TW";
				LangPack.GameSettingLang =Locale.zh_TW;
			}
		}
	
		//强走国际登录方式 
			string para = "{\"login_button\": \"1\"}";
			 handleOtherCountryLayout(para);
		print(")(*&^%$#@&^%$#@AAAAAA");
	}
	private void handleChinaLayout(object data)
	{
		// Null or empty config is logged and ignored, with currentCountry left unchanged.
		if(data == null || data.ToString().Equals(string.Empty))
		{
			Debug.LogError("data===null");
			return;
		}
		Hashtable config =MiniJSON.jsonDecode(data.ToString ())as Hashtable;
		string showExternal = string.Empty;
		
		if(config.ContainsKey("login_button"))	showExternal = config["login_button"].ToString();
		// In this layout "0" also shows facebookButton while hiding the two weibo buttons.
		if("0".Equals(showExternal))
		{
			facebookButton.SetActive(true);
			sinaWeiBoButton.SetActive(false);
			tencentWeiBoButton.SetActive(false);
			
		}
		else if("1".Equals(showExternal))
		{
			facebookButton.SetActive(true);
			sinaWeiBoButton.SetActive(true);
			tencentWeiBoButton.SetActive(true);
			
			// The column sits at x 301 with 84 units between rows: facebook 187, tencent 103, sina
			// 19 and guest -65. The help and settings buttons sit side by side at y -150, at x 361
			// and 237.
			facebookButton.transform.localPosition  = new Vector3(301,187,0);			
			tencentWeiBoButton.transform.localPosition = new Vector3(301,103,0);
			sinaWeiBoButton.transform.localPosition = new Vector3(301,19,0);
			guestButton.transform.localPosition = new Vector3(301,-65,0);
			helpButton.transform.localPosition = new Vector3(361,-150,0);
			settingsButton.transform.localPosition = new Vector3(237,-150,0);
		}
		// A login_button value other than "0" or "1" still records CHINA, with no button changes.
		currentCountry = Country.CHINA;
		
		// Once a Cyrador account exists, its login button takes the guest slot and the guest
		// button is hidden.
		if(CyradorRegLoginManager.isCyradorAcccountCreate){
			cyradorLoginButton.transform.localPosition = guestButton.transform.localPosition;
			guestButton.SetActive(false);
		}
	}
	private void handleOtherCountryLayout(object data)
	{
		if(data == null || data.ToString().Equals(string.Empty))
		{
			Debug.LogError("data===null");
			return;
		}
		Hashtable config =MiniJSON.jsonDecode(data.ToString ())as Hashtable;
		string showExternal = string.Empty;
		

		if(config.ContainsKey("login_button"))	showExternal = config["login_button"].ToString();
		// Every button is null-checked, so a scene missing some of them still gets the rest laid
		// out.
		if("0".Equals(showExternal))
		{
			if(facebookButton!=null)
			{
				facebookButton.SetActive(true);
			}
			if(sinaWeiBoButton!=null)
			{
				sinaWeiBoButton.SetActive(false);
			}
			if(tencentWeiBoButton!=null)
			{
				tencentWeiBoButton.SetActive(false);
			}
			
			
		}
		else if("1".Equals(showExternal))
		{
			if(tencentWeiBoButton!=null)
			{
				tencentWeiBoButton.SetActive(true);
			}
			if(sinaWeiBoButton!=null)
			{
				sinaWeiBoButton.SetActive(true);
			}
			if(facebookButton!=null)
			{
				facebookButton.SetActive(true);
			}
			if(facebookButton!=null)
			{
				facebookButton.transform.localPosition  = new Vector3(301,187,0);
			}
			if(tencentWeiBoButton!=null)
			{
				tencentWeiBoButton.transform.localPosition = new Vector3(301,103,0);
			}
			if(sinaWeiBoButton!=null)
			{
				sinaWeiBoButton.transform.localPosition = new Vector3(301,19,0);
			}
			if(guestButton!=null)
			{
				guestButton.transform.localPosition = new Vector3(301,-65,0);
			}
			if(helpButton!=null)
			{
				helpButton.transform.localPosition = new Vector3(361,-150,0);
			}
			if(settingsButton!=null)
			{
				settingsButton.transform.localPosition = new Vector3(237,-150,0);
			}
			
		}
		// Recorded even when login_button is missing or unrecognized, so Awake won't query the
		// native side again.
		currentCountry = Country.OTHER;
		
		// Moves the Cyrador button only when both it and the guest button are assigned.
		if(CyradorRegLoginManager.isCyradorAcccountCreate&&cyradorLoginButton!=null&&guestButton!=null)
		{
			cyradorLoginButton.transform.localPosition = guestButton.transform.localPosition;
			guestButton.SetActive(false);
		}
	}
}
