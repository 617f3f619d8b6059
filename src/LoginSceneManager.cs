#define ADNOID
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using GardeVio.PelteNo;

public class LoginSceneManager : MonoBehaviour,BGIRequestResult {

    private const int guestHttpLoginRequestTag = 1;
    private const int facebookHttpLoginRequestTag = 2;
    private const int xmlHttpRequestTag = 3;
	private const int sinaWeiBoHttpLoginRequestTag = 4;
	private const int  tencentWeiBoHttpLoginRequestTag = 5;
	private const int  checkVerTag =6 ;
	private const int  checkActivitiesRequestTag =7 ;

	private const string CLONE = "(Clone)";
	private const string PANEL_PERSON 			= "FPanel-PersonInfo" + CLONE;
	private const string PANEL_FRIENDS 			= "FPanel-Friends" + CLONE;
	private const string PANEL_SHOP 			= "FPanel-Recharge" + CLONE;
	private const string PANEL_SHOP2 			= "FPanel-Recharge-sms" + CLONE;
	private const string PANEL_SUPPORT 			= "BJL_Iphone_Support" + CLONE;
	private const string PANEL_SUPPORT2 			= "FPanel-Supports" + CLONE;
	private const string PANEL_HELP 			= "FPanel-Help" + CLONE;
	private const string PANEL_EMAIL 			= "FPanel-Email" + CLONE;
	private const string PANEL_REG_LOGIN 			= "FPanel-RegLogin" + CLONE;
	public GameObject notice;
	
    private int loadxmlid;
    private int loadloginid;
	
	private bool isExistFuncPanel = false;
	
	public static GameObject rootPanel;
    public static LoginSceneManager onlyone = null;

    void BGIRequestResult.requestSuccessed(string responeStr,int requestTag){
        
		print("@%@%@%@%@%@=====" + requestTag);

		if (responeStr.Contains("error"))
		{
			Hashtable ht = MiniJSON.jsonDecode(responeStr) as Hashtable;
			if(Convert .ToString (ht["state"]) == "2")
			{
				LockAccountManager.toShowLockTip(responeStr);
				return;
			}
			
			
		}
		
		
        if(requestTag == guestHttpLoginRequestTag){
            
			print("#######Guest Http Login Respone:" + responeStr);
			Debuger .log("Guest Http Login Successed!");
			
			Hashtable ht = MiniJSON.jsonDecode(responeStr) as Hashtable;
			
			//如果返回的数据是error而且是账户封停这些情况下，不走下面流程
			if(ht.ContainsKey("error")){
				Hashtable errorHt = ht["error"] as Hashtable;
				description = errorHt["description"].ToString();
				cancelLogin ();
				FrameDelayCall.Add(AlertDilog,1,this,false,false);
				return;
			}

            UserData.analyzeLoginInfo(responeStr);
            UserData.loginType = UserData.LoginType.GUEST;
			CyradorStat.setPoint("PlayProgress","GuestLogin","登录游戏");
			getServerXML();
			
        }else if(requestTag == facebookHttpLoginRequestTag){

			print("Facebook Http Login Respone:" + responeStr);
			Debuger .log("Facebook Http Login Successed!");
			
			UserData.analyzeLoginInfo(responeStr);
			UserData.loginType = UserData.LoginType.FACEBOOK;
			getServerXML();
			CyradorStat.setPoint("PlayProgress","FacebookLogin","登录游戏");
			GameFeedData.sendFirstLoginFeed();
		}else if(requestTag == xmlHttpRequestTag){
			 
			print("Get Server XML  Respone:" + responeStr);
			
			Debuger.log("Get Server XML Successed!");
			try{
				handleServerXML(responeStr);
			}catch(Exception e){
				Debuger.log("Handle Server XML Fail!" + e);
				loadingVisible = false;
				Global.goToLogin();
				return;
			}


			loadingStep = 0.05f;
            CyradorStat.setPoint("PlayProgress","SuccessGetParam","登录游戏");
		}
		else if(requestTag == checkVerTag)
		{
			Debuger .log("check version successed");
			handleCheckVer(responeStr);
			
			
		}else if(requestTag == tencentWeiBoHttpLoginRequestTag){
            
			print("Tencent Http Login Respone:" + responeStr);
			UserData.analyzeLoginInfo(responeStr);
		    UserData.loginType = UserData.LoginType.TQQ;
			getServerXML();
			CyradorStat.setPoint("PlayProgress","FacebookLogin","登录游戏");
        }else if(requestTag == sinaWeiBoHttpLoginRequestTag){

			print("Sina Http Login Respone:" + responeStr);
			UserData.analyzeLoginInfo(responeStr);
		    UserData.loginType = UserData.LoginType.SINA;
			getServerXML();
			CyradorStat.setPoint("PlayProgress","FacebookLogin","登录游戏");
		}else if(requestTag == checkActivitiesRequestTag){
			
			print("Check Activities Request:" + responeStr);
			
			Hashtable ht = MiniJSON.jsonDecode(Convert.ToString (responeStr)) as Hashtable;

			if(ht == null) return;
						
			if(ht.ContainsKey("regthirty") && ht["regthirty"].ToString().Equals("1")){
				UserData.isNovicevStart = true;
			}else{
				UserData.isNovicevStart = false;
			}

			if(ht.ContainsKey("chip_consumption") && ht["chip_consumption"].ToString().Equals("1")){
				
				UserData.isDiscountStart = true;
			}else{
				UserData.isDiscountStart = false;
			}
		}
    }

	void BGIRequestResult.requestFail(int requestTag){
		print("Request Fail"+requestTag);
		if(requestTag == guestHttpLoginRequestTag){
			Debuger .log("Guest Http Login Fail!");
		}else if(requestTag == facebookHttpLoginRequestTag){
			Debuger .log("FaceBook Login Fail!");
		}else if(requestTag == xmlHttpRequestTag){
			Debuger .log("Get Server XML Fail!");
		}else if(requestTag == checkVerTag){
			return;
		}
			
			loadingVisible = false;
		Global .goToLogin ();
	}

    void BGIRequestResult.requestSuccessedTexture(Texture texure,int requestTag){
       
    }

    void Awake()
    {
		
		Application.targetFrameRate = 45;
		Base.init();
		UserData.clearLoginInfo ();	
		if (onlyone != null){
			Destroy(onlyone.gameObject);
			onlyone = null;
			UserData.loginType = UserData.LoginType.NONE;
		}else
			CyradorStat.setPoint("PlayProgress","LoginSceneManager","登录游戏");
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
        
		onlyone = this;
		
		rootPanel = GameObject.Find("Panel");
        Debuger.log("Time:" + DateTime.Now);
        DontDestroyOnLoad(this.gameObject);
        GameConfigs.readSettings();
        BaccaratGameConfigs.readSettings();

    }

    // Use this for initialization
    void Start()
    {
		FrameDelayCall.Add(WebLoginManager.instance.loadAppPayInfoList,1,this,false,false);
        FrameDelayCall.Add(goCheckVer, 1, this, false, false);
        FrameDelayCall.Add(checkActivities, 1, this, false, false);
		FrameDelayCall.Add(clearSession, 1, this, false, false);
	}
 
	private void clearSession()
	{
		int hahaValue1 = PlayerPrefs.GetInt("autoLogin", 0);
		if(hahaValue1 == 0){
			ExternalInterface.callExtern(22,null);
			Debug.Log("======unity====clearSession");
		}
	}

    private void checkAutoLogin(){
        int auto = PlayerPrefs.GetInt("autoLogin", 1);
        if (auto == 1)
        {
            if (UserData.loginType == UserData.LoginType.FACEBOOK)
            {
                FacebookPlugin.login();
            }
            else if (UserData.loginType == UserData.LoginType.GUEST)
            {
                guestHttpLogin();
            }
            else if (UserData.loginType == UserData.LoginType.SINA)
            {
                SinaWeiboPlugin.login();
            }
            else if (UserData.loginType == UserData.LoginType.TQQ)
            {
                TencentWeiboPlugin.login();
            }
            else if (UserData.loginType == UserData.LoginType.GardeVio && !string.IsNullOrEmpty(CyradorRegLoginManager.cyradorAccess_token)) {
                guestHttpLogin();
            }

        }
    }

	
	public void CommentUrl(){
        string uid = LockAccountManager.uid;
        string nickname = WWW.EscapeURL(LockAccountManager.nickName);
		string lang = LangPack.defaultLang;
        Debug.Log(lang+uid+nickname);
        int num = UnityEngine.Random.Range(100,9999);
        string commentUrlStr = "http://www.pokerweb.example/index.php/mobile/help?lang="+lang+"&gid=9&uid="+uid+"&uname="+nickname+"&pf=facebook&id=54&" + num; 
        Debug.Log(commentUrlStr);
#if ADNOID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startFeedbackWebView",commentUrlStr);
#endif
    }

	public void goCheckVer()
	{
        Hashtable dic = DataUtil.Hash(
            "duid", BGTools.GetDeviceID(),
            "openduid", ExternalInterface .OpenID ,
            "dmodel", BGTools.GetDeviceModel(),
            "dname", BGTools .GetDeviceName (),
            "os", SystemInfo.operatingSystem,
            "lang",LangPack .GameSettingLang);
        
        string checkurl = Configs.CyradorPokerUrl + "/home/version?" + "&devicetype="+Configs .devicetype + "&nowver=" +Configs. version + "&bundleid=" + Configs.bundleid + "&data="+WWW .EscapeURL (MiniJSON .jsonEncode (dic));
				Debug .Log("checkurl="+checkurl);
		BGHttpRequest.simpleRequest(new HttpRequestCallBack(handleCheckVer), BGHttpRequest.RequestType.TEXT, checkurl, false, false);

		
		
	}
	
	private void handleCheckVer(object data)
	{
		Hashtable ht = MiniJSON.jsonDecode(Convert .ToString (data)) as Hashtable;
		if(ht==null)
		{
			checkAutoLogin();
			return;
		}
		string status = ht["status"].ToString();
		if(status =="0")
		{
			checkAutoLogin();
		}else if(status =="1")
		{
			//强制升级
			GameObject top =  Instantiate(Resources.Load("Profabs/FunctionPanel/SettingPanel/FPanel-Update")) as GameObject;
			top.transform.parent = GameObject.Find("Panel").transform;
		top.transform.localPosition = new Vector3(0f,0f,-620f);
			top.transform.localScale = Vector3.one;
			top.GetComponent<FPUpdateDialog>().ShowContent(ht);
		}
	}

    private void Back4AndroidPhone(){
        bool keyPressed = Input.GetKeyDown (KeyCode.Escape);
        if(!keyPressed){
            return;
        }  
		
		if(Base.IOS_IPHONE)
		{
			if(Global.isInHall())isExistFuncPanel = GameObject.Find(PANEL_PERSON) || 
				GameObject.Find(PANEL_FRIENDS) ||
				GameObject.Find(PANEL_SHOP) ||
				GameObject.Find(PANEL_SHOP2) ||
				GameObject.Find(PANEL_SUPPORT) ||
				GameObject.Find(PANEL_SUPPORT2) ||
				GameObject.Find(PANEL_HELP) ||
				GameObject.Find(PANEL_EMAIL) ||
				GameObject.Find(PANEL_REG_LOGIN);
			else if (Global.isInGame())
				isExistFuncPanel = GameObject.Find(PANEL_SHOP) ||
				GameObject.Find(PANEL_SHOP2);
			else if(Global.isInLogin())
				isExistFuncPanel = GameObject.Find(PANEL_REG_LOGIN) || GameObject.Find(PANEL_HELP);
			
			if (Global.isInGame ()) {
				//游戏场景返回大厅
				if (Base.IOS_IPHONE) {
					if(isExistFuncPanel) {
						GameObject.Find ("FPanel_close").GetComponent<FPanelCloseDriver> ().OnPress (true);
					}else{
						GameObject.Find ("toHallButton").GetComponent<GameIPHONEBackToHallButton> ().OnClick ();
					}
				}
			} else if (Global.isInHall ()) {
				//大厅返回登陆界面提示退出！
				if(AppCenter.webViewObject != null){
					AppCenter.breakWeb();
					return;
				}
				if (Base.IOS_IPHONE) {
					if(isExistFuncPanel){
						GameObject.Find ("FPanel_close").GetComponent<FPanelCloseDriver> ().OnPress (true);
					}else{
						QuitButtonScript.Quit();
					}
				}
			} else if (Global.isInLogin ()) {
				//登陆界面直接退出
				if (Base.IOS_IPHONE) {
					if(isExistFuncPanel) {
						GameObject.Find ("FPanel_close").GetComponent<FPanelCloseDriver> ().OnPress (true);
					}else{
						Application.Quit ();
					}
				}
			} else {
				Application.Quit ();
			}
		}
    }

    private float loadingStep = 0.01f;
    private bool isInLoading = false;
    void Update()
    {
        Back4AndroidPhone();
        //Wait and Show the Progress
        if(Global.isInLogin() && isInLoading){
            loadingProgress += loadingStep;
            if(loadingStep < 0.02f && loadingProgress > 0.5f){
                loadingProgress = 0.5f;
            }

            if(loadingStep == 0.05f && loadingProgress >= 1.0f){
                loadingStep = 0.01f;
                loadingVisible = false;
                Global.goToHall();
            }

        }
        
    }
    public bool loadingVisible {
        get { return isInLoading;}
        set{
            if(value){
                Global.goToLoadProgress();
            }
            isInLoading = value;
        }
    }
    public float loadingProgress {
        get { 
            if(GameObject.Find("ProgressBar") != null){
                return GameObject.Find("ProgressBar").GetComponent<UISlider>().sliderValue;
            }
            return 0;
        }
        set{
            
            if(GameObject.Find("ProgressBar") != null){
                GameObject.Find("ProgressBar").GetComponent<UISlider>().sliderValue = value;
            }
        }
    }
	
	public void checkActivities(){
		string urlStr = Configs.HttpServerUrl + "/activity/activity_open.php?"+"device="+BGTools.GetDeviceLoginModel ();
		Debuger.log("Check Activities URL:"+urlStr);
        BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,urlStr,checkActivitiesRequestTag,20.0f,false,false);
	}

	private static string hideToken(string url){
		const string key = "&access_token=";
		int start = url.IndexOf(key);
		if(start < 0) return url;
		start += key.Length;
		int end = url.IndexOf('&', start);
		if(end < 0) end = url.Length;
		return url.Substring(0, start) + "***" + url.Substring(end);
	}

	public void guestHttpLogin(){
        loadingVisible = true;
        String urlStr =  Configs.HttpServerUrl + "/facebook/mobile.php?"+ "avatar=" + "&device="+BGTools.GetDeviceModel() + "&pid="+BGTools.GetDeviceID()
            +"&newid="+BGTools.GetNewID () + "&mac="+BGTools.GetMacAddress() + "&duid=" + BGTools.GetDeviceID()+ "&openduid="+ ExternalInterface .OpenID +"&bundleid="+
			Configs.bundleid+"&ver="+ Configs.version +"&imei="+ ExternalInterface .getIMEI ()+"&access_token=" +CyradorRegLoginManager .cyradorAccess_token	
            +"&devicetoken=" + BGTools.GetToken()+ "&name="+WWW .EscapeURL (BGTools .GetDeviceName ()) +"&appid=YOUR_FACEBOOK_APP_ID&gss=8&f="+BGTools .GetDeviceLoginModel () + "&platform=" +"mobile" + "&lang=" + LangPack .GameSettingLang;
				
		
		
        Debuger.log("Guest Http Login URL:" + hideToken(urlStr));
        loadloginid = BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,urlStr,guestHttpLoginRequestTag,20.0f,false,false);
		
    	}
    public void facebookHttpLogin(string access_token){
        loadingVisible = true;
		
        String urlStr = Configs.HttpServerUrl + "/facebook/mobile.php?"+ "avatar=" + "&device="+BGTools.GetDeviceModel()
            + "&pid="+""+ "&mac="+BGTools.GetMacAddress()+ "&duid=" + BGTools.GetDeviceID()+ "&openduid="+ ExternalInterface.OpenID + "&imei="+ ExternalInterface.getIMEI ()
			+"&access_token=" +access_token +"&bundleid="+Configs.bundleid+"&ver="+ Configs.version
            + "&devicetoken=" + BGTools.GetToken()+ "&name=" +""+ "&appid=YOUR_FACEBOOK_APP_ID&gss=13&f="+ BGTools.GetDeviceLoginModel () + "&platform=" +"facebook"+"&lang="+LangPack .GameSettingLang;
        Debuger.log("Facebook Http Login URL:" + hideToken(urlStr));

        loadloginid = BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,urlStr,facebookHttpLoginRequestTag,20.0f,false,false);
    }
	
	
    public void tencentWeiboHttpLogin(string access_token,string openid)
    {
        loadingVisible = true;

        string urlStr = Configs.HttpServerTencentWeiBoUrl
            + "avatar=" + "&device=" + BGTools.GetDeviceModel()
            + "&pid=" + "" + "&mac=" + BGTools.GetMacAddress() + "&duid=" + BGTools.GetDeviceID() + "&openduid=" + ExternalInterface.OpenID 
			+"&access_token=" +access_token + "&bundleid=" + Configs.bundleid+"&ver="+  Configs.version+ "&imei="+ ExternalInterface.getIMEI ()
            + "&devicetoken=" + BGTools.GetToken() + "&name=" + "" + "&appid=YOUR_FACEBOOK_APP_ID" + "&openid=" + openid + "&gss=8&f="+BGTools .GetDeviceLoginModel () + "&platform=" +"qq" + "&lang="+LangPack.GameSettingLang;
        print("Tencent Http Login URL:" + hideToken(urlStr));

        loadloginid = BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT, urlStr, tencentWeiBoHttpLoginRequestTag, 20.0f, false, false);
    }
    public void sinaWeiboHttpLogin(string access_token)
    {

        loadingVisible = true;

        string urlStr = Configs.HttpServerSinaWeiBoUrl  + "avatar=" + "&device=" + BGTools.GetDeviceModel()
            + "&pid=" + "" + "&mac=" + BGTools.GetMacAddress()  + "&duid=" + BGTools.GetDeviceID()+ "&openduid="+ ExternalInterface .OpenID+"&access_token=" +access_token + "&imei="+ ExternalInterface .getIMEI () +"&bundleid="+
			Configs.bundleid+"&ver="+ Configs.version
            + "&devicetoken=" + BGTools.GetToken() + "&name=" + "" + "&appid=YOUR_FACEBOOK_APP_ID&gss=8&f="+BGTools .GetDeviceLoginModel ()+"&platform="+"mobile" + "&lang="+LangPack .GameSettingLang;

        print("Sina Http Login URL:" + hideToken(urlStr));

        loadloginid = BGHttpRequest.newRequest(this, BGHttpRequest.RequestType.TEXT, urlStr, sinaWeiBoHttpLoginRequestTag, 20.0f, false, false);
    }

    public void getServerXML(){
       
		loadingStep = 0.02f;
        string urlStr = Configs.HttpServerUrl +UserData.param +"&debug=devtester";
        print("Get Server XML URL:" + urlStr);
		loadxmlid = BGHttpRequest.newRequest(this,BGHttpRequest.RequestType.TEXT,urlStr,xmlHttpRequestTag,20.0f,false,false);
    }

    /**
	 * 处理来自服务器的信息
	 * */
    public void handleServerXML(string inStr){
        WebLoginManager.instance.handleServerXML(inStr);
		ExternalInterface.SetJPushAliasAndTags(""+HallInfo.instance.player.uid,LangPack.GameSettingLang,UserData.loginType.ToString (),Configs.version);
    }
	
	string description ;
	private void AlertDilog(){
		Debug.LogError("======LoginSceneManageer___GEUST==========");
		FPAlertDialog.show(gameObject,"success",FPAlertDialog.AlertStyle.Warnning,description);
	}
	public void cancelLogin(){
		CyradorStat.setPoint("PlayProgress","CancelLogin","登录游戏");
		BGHttpRequest.cancelRequest(loadloginid);
		BGHttpRequest.cancelRequest(loadxmlid);
		Debuger.log("Cancel Login Manaully");
		loadingVisible = false;
		Global.goToLogin();
	}

}
