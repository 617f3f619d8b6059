/*
 * Lays out the iPad login buttons from locale data. Awake asks the native side through
 * ExternalInterface.callExtern with id 20, but only while the static currentCountry is NONE.
 * handleLocale then receives the JSON reply, saves a default language if none is stored, and
 * applies handleOtherCountryLayout with login_button "1". Both layout methods read login_button:
 * "0" hides sinaWeiBoButton and tencentWeiBoButton, and "1" shows and stacks the button column.
 * Each then records the country and, once a Cyrador account exists, moves that login button into
 * the guest slot.
 */
using UnityEngine;
using System.Collections;


public class IpadlocaleManager : MonoBehaviour 
{
	public enum Country{
		NONE,//本能状态，未赋值
		CHINA,
		OTHER,
	}

	public GameObject facebookButton;
	public GameObject tencentWeiBoButton;
	public GameObject sinaWeiBoButton;
	public GameObject cyradorLoginButton;
	public GameObject guestButton;

	/// <summary>
	/// Static, so it keeps its value across scene loads. Once a layout sets it, Awake skips the
	/// native query.
	/// </summary>
	public static Country currentCountry = Country.NONE;

	void Awake ()
	{
		if(currentCountry != Country.NONE)
		{
			return;
		}
		ExternalInterface.callExtern(20,handleLocale);
	}
	public void handleLocale(string jsonStr)
	{
		Hashtable data = MiniJSON.jsonDecode (jsonStr) as Hashtable;
		string COUNTRY = "China";
		string lang = LangPack.GameSettingLang;
		// The reply must contain langareacode and appleLang. A missing key yields null here, and
		// ToString throws.
		string country_code = data["langareacode"].ToString();
		string appleLang = data["appleLang"].ToString();
		
		// Only when no game language is saved yet is it set, to TW whatever appleLang says.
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

	public void handleChinaLayout(object data)
	{
		// Null or empty config is logged and ignored, which leaves currentCountry unchanged.
		if(data == null || data.ToString().Equals(string.Empty))
		{
			Debug.LogError("data===null");
			return;
		}
		Hashtable config =MiniJSON.jsonDecode(data.ToString ())as Hashtable;
		string showExternal = string.Empty;

		// A missing key leaves showExternal empty, so neither branch runs and only the country
		// flag and Cyrador swap apply.
		if(config.ContainsKey("login_button"))	showExternal = config["login_button"].ToString();
		if("0".Equals(showExternal))
		{
			sinaWeiBoButton.SetActive(false);
			tencentWeiBoButton.SetActive(false);
		}
		else if("1".Equals(showExternal))
		{
			facebookButton.SetActive(true);
			sinaWeiBoButton.SetActive(true);
			tencentWeiBoButton.SetActive(true);
			// The buttons stack at x 268, from top to bottom: facebook 235, tencent 155, sina 73
			// and guest -10, roughly 80 units apart.
			tencentWeiBoButton.transform.localPosition = new Vector3(268,155,0);
			sinaWeiBoButton.transform.localPosition = new Vector3(268,73,0);
			facebookButton.transform.localPosition  = new Vector3(268,235,0);
			guestButton.transform.localPosition = new Vector3(268,-10,0);
		}
		
		
		currentCountry = Country.CHINA;

		// Once a Cyrador account exists, its login button takes the guest slot and the guest
		// button is hidden.
		if(CyradorRegLoginManager.isCyradorAcccountCreate){
			cyradorLoginButton.transform.localPosition = guestButton.transform.localPosition;
			guestButton.SetActive(false);
		}
	}
	public void handleOtherCountryLayout(object data)
	{
		if(data == null || data.ToString().Equals(string.Empty))
		{
			Debug.LogError("data===null");
			return;
		}
		Hashtable config =MiniJSON.jsonDecode(data.ToString ())as Hashtable;
		string showExternal = string.Empty;
		
		if(config.ContainsKey("login_button"))	showExternal = config["login_button"].ToString();
		if("0".Equals(showExternal))
		{
			sinaWeiBoButton.SetActive(false);
			tencentWeiBoButton.SetActive(false);
		}
		else if("1".Equals(showExternal))
		{
			// Each button is null-checked here, so any unassigned inspector link is skipped.
			if(facebookButton!=null)
			{
				facebookButton.SetActive(true);
				facebookButton.transform.localPosition  = new Vector3(268,235,0);
			}
			if(sinaWeiBoButton!=null)
			{
				sinaWeiBoButton.transform.localPosition = new Vector3(268,73,0);
				sinaWeiBoButton.SetActive(true);
			}

			if(tencentWeiBoButton!=null)
			{
				tencentWeiBoButton.SetActive(true);
				tencentWeiBoButton.transform.localPosition = new Vector3(268,155,0);
			}
			if(guestButton!=null)
			{
				guestButton.transform.localPosition = new Vector3(268,-10,0);
			}
			
		}
		
		
		// Recorded even when login_button is missing or unrecognized, so later Awakes don't query
		// again.
		currentCountry = Country.OTHER;
		
		if(CyradorRegLoginManager.isCyradorAcccountCreate&&cyradorLoginButton!=null&&guestButton!=null)
		{
			cyradorLoginButton.transform.localPosition = guestButton.transform.localPosition;
			guestButton.SetActive(false);
		}
	}
}
