/*
 * Shows a web page inside the game through one static WebViewObject and bridges that page to game
 * code. show and the "showAD" branch of CheckResult create the view, load a URL and inject the
 * JavaScript callProxy function. Every message the page sends arrives in JsCallBack, which reads
 * an "act" field and answers through callWebApi with the index the page supplied, so the page can
 * match each reply to its request. breakWeb tears the view down and shows the tables again.
 * CheckNewApp polls two server endpoints, and CheckResult acts on each response, retrying later
 * while the hall is not on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AppCenter : MonoBehaviour {

	/// <summary>
	/// The only web view. show, setCallBackFunc, callWebApi and the showAD branch all work on this
	/// one field.
	/// </summary>
	public static WebViewObject webViewObject;

	private static ScreenOrientation lastpo;

	/// <summary>
	/// Handle of a pending FrameDelayCall entry. It is removed on close, on "pageLoad" and on
	/// "checkIOSApps".
	/// </summary>
	private static FrameDelayCall.CallObj delaymon;

	private static Dictionary<string,int> meth = new Dictionary<string, int>();
	private static Dictionary<string,int> returnTypemeth = new Dictionary<string, int>();
	
	// Use this for initialization
	void Start () {
	
	} 

	// Update is called once per frame
	void Update () {
	
	}

	public static void show(string Url)
	{
		// Once breakWeb has destroyed the view's GameObject, Unity's overloaded equality makes
		// this field compare equal to null, so a later call can create a new view.
		if(webViewObject != null)
		{
			return;
		}
		webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		BoxCollider cc = webViewObject.gameObject.AddComponent<BoxCollider>();
		cc.size = new Vector3(4,2,1);
		cc.center = new Vector3(0,0,-1);
		// JsCallBack receives the strings that the injected callProxy passes to window.Unity.call.
		webViewObject.Init(JsCallBack);
	     webViewObject.SetMargins(0,0,0,0);
        webViewObject.LoadURL(Url);
	     webViewObject.SetVisibility(true);
		// The loading text stays up until the page reports "start" or "pageLoad", or until
		// breakWeb runs.
		SVHUDManager.showBlockText (LangPack.getLang("appcenterLoading",""));
		setCallBackFunc();
 	}

	static void setCallBackFunc()
	{
		// callProxy(n) sends "n|args", where args is the proxy's argument at curIdx. JsCallBack
		// splits on that '|'.
		string setCallFun = @"function callProxy(n){var proxy=App.Utils.getNativeProxy();var i=proxy.curIdx;var msg=n+'|'+proxy.args[i];window.Unity.call(msg);}";
		webViewObject.EvaluateJS(setCallFun);
	}

 	/// <summary>
 	/// Restores the tables, cancels the pending delayed call, destroys the view and hides any HUD
 	/// text.
 	/// </summary>
 	public static void breakWeb()
	{
		TableShowController.showTables();
		FrameDelayCall.remove(delaymon);
 		if(webViewObject != null)
		{
			GameObject.DestroyImmediate(webViewObject.gameObject);
		}
		SVHUDManager.dismiss();
	}

	private static void setauto()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	static void JsCallBack(string msg){
		// The message is URL-decoded before the empty check, so an encoded empty string is also
		// ignored.
		msg = StringTools.urlDecode(msg);
		Debug.Log(string.Format("CallFromJS[{0}]", msg));
		if(msg == null || msg.Length == 0) {
			return;
		}
		// For example, "cb_3|{...}" gives mlist[0]="cb_3". Its part after '_' is parsed as index
		// 3, which every reply passes back.
		string[] mlist = msg.Split('|');
		string[] tmp = mlist[0].Split('_');
		int index = int.Parse(tmp[1]);
		// The page sends the literal "undefined" when it has no argument. Such messages get no
		// action and no reply.
		if(mlist[1] != "undefined") {
			Hashtable data = MiniJSON.jsonDecode(mlist[1]) as Hashtable;
			string act = data["act"].ToString();
			string type = data["type"].ToString();
			switch(act) {
			case "getSig" :
				// The signature is the MD5 of params with a fixed suffix appended, and it is
				// returned as the reply's data.
				string md5 = StringTools.md5(data["params"].ToString() + "abc");
				// Replies share one shape, {"ret":1,"data":...}, which callWebApi passes to the
				// page's _dataCb.
				Hashtable getret = DataUtil.Hash("ret", 1, "data", md5);
				callWebApi(index, MiniJSON.jsonEncode(getret));
				break;
			case "reloadUserInfo":
				Global.reloadUserInfo ();
				Hashtable rret = DataUtil.Hash("ret", 1, "data", "");
				callWebApi(index, MiniJSON.jsonEncode(rret));
				break;
			case "quickJoin":
				// The page gets its acknowledgement before the quick join starts.
				Hashtable qret = DataUtil.Hash("ret", 1, "data", "");
				callWebApi(index, MiniJSON.jsonEncode(qret));
				SocketHandler.QuickJoinGame();
				break;
			case "installApp":
				string appid=data["params"].ToString();
				if( appid.Contains(":") ){
					Application.OpenURL(appid);
					Hashtable hret = DataUtil.Hash("ret", 1, "data", "");
					callWebApi(index, MiniJSON.jsonEncode(hret));
				}
				else
				{
					Application.OpenURL(appid);
					Hashtable hret = DataUtil.Hash("ret", 1, "data", "");
					callWebApi(index, MiniJSON.jsonEncode(hret));

				}
				break;
			case "runApp":
				string appiddd=data["params"].ToString();
				// A params value containing ':' is opened as a URL and acknowledged. Any other
				// value goes to runLocalApp with handlerRunApp as the callback, and no reply is
				// sent from here.
				if( appiddd.Contains(":") ){
					Application.OpenURL(appiddd);
					Hashtable hret = DataUtil.Hash("ret", 1, "data", "");
					callWebApi(index, MiniJSON.jsonEncode(hret));
				}
				else
				{
					ExternalInterface.callExtern(ExternalInterface.ServerId.runLocalApp,handlerRunApp,appiddd);
				}
				break;
			// "close" sends no reply, because the view is destroyed.
			case "close":
				breakWeb();
				break;
			case "clearCache":
				Hashtable ret = DataUtil.Hash("ret", 1, "data", "");
				callWebApi(index, MiniJSON.jsonEncode(ret));
 				break;
			// "pageLoad" only cancels the pending delayed call and hides the loading text. The
			// page gets no reply.
			case "pageLoad":
				FrameDelayCall.remove(delaymon);
				SVHUDManager.dismiss();
 				break;
			case "start":
				// Builds JavaScript that stores the uid in localStorage and calls _dataInit with
				// app id, uid, version and a device object. Device strings are passed through
				// jsonEncode so they become quoted literals, while appid, ver and uuid are wrapped
				// in single quotes directly. The script is evaluated before the reply, so the data
				// is in place when the page's callback runs.
				string useEnviron = "localStorage.uid="+ GardeVio.PelteNo.HallInfo.instance.player.uid.ToString()+";"+
								 "App.Utils.getNativeProxy()._dataInit({"+
  								  "appid:'"+ Configs.bundleid + "',"+
								  "uid:" + GardeVio.PelteNo.HallInfo.instance.player.uid +"," +
								  "ver:'"+ Configs.version +"'," + 
								  "device:{" +
								  "name:"+ MiniJSON.jsonEncode(BGTools.GetDeviceName())+","+
								  "platform:"+MiniJSON.jsonEncode(BGTools.GetDeviceModel())+","+
								  "version:"+MiniJSON.jsonEncode(SystemInfo.operatingSystem)+","+
								  "sk:" + MiniJSON.jsonEncode(UserData.sessionKey) + "," +
								  "uuid:'" + BGTools.GetDeviceID() +"'"+
								  "}"+
								  "});";
				webViewObject.EvaluateJS(useEnviron);
				Hashtable dret = DataUtil.Hash("ret", 1, "data", "");
				callWebApi(index, MiniJSON.jsonEncode(dret));
				SVHUDManager.dismiss();
 				break;
			case "checkIOSApps":
				FrameDelayCall.remove(delaymon);
				// The reply is asynchronous. The delegate captures index and wraps the decoded
				// installed-app list as data.
				ExternalInterface.callExtern(ExternalInterface.ServerId.iosInstalledList,delegate(string mdata) {
                   			Hashtable cret = DataUtil.Hash("ret", 1, "data", MiniJSON.jsonDecode(mdata));
                   			callWebApi(index, MiniJSON.jsonEncode(cret));
                   		}, MiniJSON.jsonEncode(data["params"]));
				break;
			// Unknown acts are still acknowledged with ret 1, so the page's callback always fires.
			default:
				Hashtable hdef = DataUtil.Hash("ret", 1, "data", "");
				callWebApi(index, MiniJSON.jsonEncode(hdef));
 				break;
			}
		}
	}

	static void handlerRunApp(string data)
	{
	}

	/// <summary>
	/// data is inserted unquoted as the second argument, so it must be a valid JavaScript
	/// expression. For example, index 3 and {"ret":1,"data":""} give
	/// App.Utils.getNativeProxy()._dataCb(3,{"ret":1,"data":""}).
	/// </summary>
	public static void callWebApi(int index,string data){
		webViewObject.EvaluateJS(string.Format("App.Utils.getNativeProxy()._dataCb({0},{1})", index.ToString(), data));
	}

	/// <summary>
	/// Runs only in the hall. It sends two requests, and CheckResult handles each response
	/// separately.
	/// </summary>
	public static void CheckNewApp()
	{
		if(!Global.isInHall())
		{
			return;
		}
		BGHttpRequest.simpleRequest(CheckResult, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/mobile/promote/index.php?sk=" + UserData.sessionKey, false, false);
		BGHttpRequest.simpleRequest(CheckResult, BGHttpRequest.RequestType.TEXT, Configs.HttpServerUrl + "/mobile/api.php?sk=" + UserData.sessionKey, false, false);
	}

	public static void CheckResult(object data)
	{
		if(data == null)
		{
			return;
		}
		// If the game is not in the hall, or the Anchor object's x is not 0, the same data is
		// rescheduled with delay 30*60 = 1800 on HallSceneManager. Without that object, the data
		// is dropped.
		if(!Global.isInHall() || GameObject.Find("Anchor").transform.localPosition.x != 0)
		{
			GameObject cc = GameObject.Find("HallSceneManager");
			if(cc)
			{
				FrameDelayCall.Add(new FrameDelayCall.DelayCall (delegate() {
					CheckResult(data);
				}), 30*60, cc.GetComponent<HallSceneManager>(), true);
 			}
 			return;
		}
		Hashtable net = MiniJSON.jsonDecode(data.ToString()) as Hashtable;
		// Responses that do not decode to an object with "act" are ignored.
		if(net == null || !net.ContainsKey("act"))
		{
			return;
		}
		string act = net["act"].ToString();
		string type = net["type"].ToString();
		switch(act)
		{
			case "numset":
				string param = net["params"].ToString();
				GameObject acts = GameObject.Find("ActiveButton");
				GameObject actsl = GameObject.Find("ActNumLabel");
				if(acts && actsl)
				{
					// params holds a count. A value of 0 or less hides the activity badge, and any
					// other value shows it with the count as text. Both hall objects must exist.
					if(int.Parse(param) <= 0)
					{
						acts.GetComponent<HallActivityBtnClick>().actnum.SetActive(false);
					}else{
						acts.GetComponent<HallActivityBtnClick>().actnum.SetActive(true);
						actsl.GetComponent<UILabel>().Text = param;
					}
				}
			break;
		case "showAD":
				// If a web view is already open, the ad is retried after a delay of 300 instead of
				// replacing the open view.
				if(webViewObject != null)
				{
					GameObject cc = GameObject.Find("HallSceneManager");
                     FrameDelayCall.Add(new FrameDelayCall.DelayCall (delegate() {
						CheckResult(data);
					}), 300, cc.GetComponent<HallSceneManager>(), true);
					return;
				}
				TableShowController.hideTables();
				Hashtable param1 = net["params"] as Hashtable;
				Debug.Log(MiniJSON.jsonEncode(param1));
				string url = param1["url"].ToString();
				// A GrayBack prefab instance becomes the backdrop. It is parented to the root
				// panel, placed at z -500, scaled to the screen and named like the view.
				GameObject wb =  (GameObject) GameObject.Instantiate(Resources.Load("GrayBack"));
				wb.transform.parent = LoginSceneManager.rootPanel.transform;
				wb.transform.localPosition = new Vector3(0,0,-500);
				wb.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
				wb.name = "WebViewObject";
				webViewObject = wb.AddComponent<WebViewObject>();
				webViewObject.Init(JsCallBack);
				int w = int.Parse(param1["w"].ToString());
				int h = int.Parse(param1["h"].ToString());
				// These margins centre a w×h view. For example, on a 1280×720 screen with w=800
				// and h=600, left and right are 240 and top and bottom are 60. The backdrop gets
				// the same margins.
				webViewObject.SetMargins(Screen.width/2-w/2, Screen.height/2-h/2, Screen.width/2-w/2, Screen.height/2-h/2);
				wb.GetComponent<GrayHelper>().SetMargins(Screen.width/2-w/2, Screen.height/2-h/2, Screen.width/2-w/2, Screen.height/2-h/2);
				wb.GetComponent<GrayHelper>().clickListener += delegate() {
					// A backdrop click closes the view unless params has "noblock" with a value
					// other than "1".
					if(param1.ContainsKey("noblock")&&!param1["noblock"].ToString().Equals("1")){
						return;
					} else  {
						breakWeb();
					}
				};
				webViewObject.LoadURL(url);
				webViewObject.SetVisibility(true);
				// The callProxy script is injected right after loading, as in show.
				setCallBackFunc();
			break;
		default:
			break;
		}

	}
}
