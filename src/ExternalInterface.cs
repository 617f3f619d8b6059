/*
 * Bridges the game and the native Android layer by calling the current activity's unityCall method
 * with a command code, a request id and a string payload. A caller that wants an answer gets a
 * fresh request id, and its callback is stored under that id in a static table. The answer arrives
 * as JSON on androidCallBack on the agent object that checkAgent creates. It is decoded and passed
 * to iosCallBack, which runs the stored callback once and then drops it. Device queries and push
 * alias setup call static Java methods directly and swallow failures.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
public class ExternalInterface : MonoBehaviour
{
	//与iOS和Android通信的command类型,所有与
	public const string CMD_UNITY_AND_IOS_FACEBOOK_LOGIN = "facebooklogin";
	public const string CMD_UNITY_AND_IOS_FACEBOOK_INVITE_ALL = "inviteall";
	public const string CMD_UNITY_AND_IOS_FACEBOOK_INVITE = "invite";
	public const string CMD_UNITY_AND_IOS_FACEBOOK_SEND_FEED = "publish_feed";


	/// <summary>
	/// Numeric command codes sent as the cmd argument of unityCall; the values are not contiguous
	/// and some are reused below under other names, so a new code must not repeat an existing
	/// value.
	/// </summary>
	public const int CMDID_UNITY_AND_IOS = 0;
	public const int CMDID_UNITY_AND_IOS_FACEBOOK_LOGIN = 1;
	public const int CMDID_UNITY_AND_IOS_FACEBOOK_INVITE_ALL = 2;
	public const int CMDID_UNITY_AND_IOS_FACEBOOK_INVITE = 3;
	public const int CMDID_UNITY_AND_IOS_FACEBOOK_SEND_FEED = 4;

	public const int CMDID_UNITY_AND_IOS_GET_FACEBOOK_NON_FRIEND_LIST = 123;

	public const int CMDID_UNITY_AND_IOS_GET_FACEBOOK_DOLIKE = 121;
	public const int CMDID_UNITY_AND_IOS_UPLOAD_PICTURE = 5;
    public const int CMDID_UNITY_AND_IOS_GET_IAP_LIST = 6;//获取苹果支付列表
    public const int CMDID_UNITY_AND_IOS_PAY_ITEM = 7;//苹果支付添加列表
	public const int CMDID_UNITY_AND_IOS_PAY_ITEM_CHECK = 8;//苹果支付添加列表
	public const int CMDID_UNITY_AND_IOS_STAT = 9;//统计信息
	public const int CMDID_UNITY_AND_IOS_SINA_WEIBO_LOGIN = 10;
	public const int CMDID_UNITY_AND_IOS_TENCENT_WEIBO_LOGIN = 11;
	public const int CMDID_UNITY_AND_IOS_SINA_WEIBO_SEND_MESSAGE = 12;
	public const int CMDID_UNITY_AND_IOS_TENCENT_WEIBO_SEND_MESSAGE = 13;
	public const int CMDID_UNITY_AND_IOS_PAY_ALIPAY = 14;
	
	public const int CMDID_UNITY_AND_IOS_GET_CURRENT_LOCAL_COUNTRY = 20;

	public const int CMDID_UNITY_AND_IOS_SV_HUD_SHOW = 15;
	public const int CMDID_UNITY_AND_IOS_SV_HUD_DISMISS = 16;

	public const int CMDID_UNITY_AND_IOS_APPURL_CHECK = 17;

	public const int CMDID_UNITY_AND_IOS_RUN_APP = 21;

	public const int CMDID_UNITY_AND_IOS_LOGOUT_FACEBOOK = 22;

	public const int CMDID_UNITY_AND_IOS_GET_DEVICEID = 122;

	public const int CMDID_UNITY_AND_IOS_PUSH_TAG = 40;

	public const int CMDID_UNITY_AND_IOS_SMS_IAP = 222;
	public const int CMDID_UNITY_AND_IOS_JPUSH_TAG = 223;
	public const int CMDID_UNITY_AND_IOS_RATE_APP = 224;

	/// <summary>The store payment: the item's order goes to the device, which answers with its status.</summary>
	public const int PAY_FINSH = CMDID_UNITY_AND_IOS_PAY_ITEM;

	/// <summary>The China payment commands.</summary>
	public enum EVENT_ID
	{
		COMMON_ALIPAY_GETORDER = CMDID_UNITY_AND_IOS_PAY_ALIPAY,
		CHINA_SMS_GETORDER = CMDID_UNITY_AND_IOS_SMS_IAP,
		SEND_MSG = 225
	}

	/// <summary>The app centre's commands, passed as the command id.</summary>
	public static class ServerId
	{
		public const int runLocalApp = CMDID_UNITY_AND_IOS_RUN_APP;
		public const int iosInstalledList = CMDID_UNITY_AND_IOS_APPURL_CHECK;
	}

	/// <summary>
	/// Request id counter, pre-incremented, so the first registered call gets id 1, the next 2, and
	/// so on; the id -1 sent by CallExtern is never registered.
	/// </summary>
	private static int idcount = 0;
	/// <summary>
	/// Maps a request id to its callback; an entry stays until an answer with that id reaches
	/// iosCallBack.
	/// </summary>
	static Dictionary<int, System.Delegate> cmdTable = new Dictionary<int, System.Delegate>();

	/// <summary>
	/// The agent GameObject; checkAgent creates it at most once and then reuses it.
	/// </summary>
	private static GameObject mInstance = null;

	/** 静态函数访问回调方法中转，cmdid->调用时传入的cmd标志
	*  data -> 回调时的返回值
	*/
	public static void iosCallBack(int cmdid, string data) {

		Debuger.log(string.Format("ioscallback:cmdid:{0},data:{1}",cmdid,data));
		// The key is the request id handed out by callExtern, not the command code; an unknown or
		// already answered id is ignored, so a duplicate answer does nothing.
		if (cmdTable.ContainsKey(cmdid)) 
		{

			Debuger.log("foundCmd");
			var action = cmdTable[cmdid];
			var handle = action as ExternalInterfaceCallback;
			handle(data);
			cmdTable.Remove(cmdid);

		}
	}

	public static string OpenID
	{
		get {
			
			string openID = string.Empty;
			
			return openID;
		}
	}
	
	/*** Android 静态函数调用
	*/
	public static void callExtern(int cmd, ExternalInterfaceCallback handler) {
		// The agent must exist before the request is sent, because the answer is delivered to its
		// androidCallBack.
		checkAgent();
		int id = ++idcount;
		cmdTable.Add(id, handler);
		// This overload sends an empty string payload where the other one passes the caller's
		// data.
		string jsonstring = string.Empty;
		Debuger.log(cmd + "  " + id + "  " + jsonstring);
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if (ajc != null) {
			AndroidJavaObject currentActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("unityCall", cmd, id, jsonstring); //Context safe
		}
		
	}
	
	public static void callExtern(int cmd, ExternalInterfaceCallback handler, string data) {
		checkAgent();
		int id = ++idcount;
		cmdTable.Add(id, handler);
		Debuger.log(cmd + "  " + id + "  " + data);
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if (ajc != null) {
			AndroidJavaObject currentActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("unityCall", cmd, id, data); //Context safe
		}
		
	}

	public static void CallExtern(int cmd, string data = null)
	{
		checkAgent();
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if (ajc != null)
		{
			AndroidJavaObject currentActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");
			// Request id -1 marks a call with no registered callback.
			currentActivity.Call("unityCall", cmd,-1, data); //Context safe
		}
	}

	/***
	 * 获取Android设备 MAC
	 * */
	public static string getMAC(){
		string mac=string.Empty;
		try {
			AndroidJavaClass externClass =  new AndroidJavaClass ("com.gardevio.tools.ExternalCall");
			UnityEngine.Debug.Log("sss=="+(externClass==null));
			// Any exception, such as the Java class being absent off-device, leaves the empty
			// string as the result.
			mac = externClass.CallStatic<string>("getMAC").ToString();
		} catch (Exception) 
		{
			
		}

		return mac;
	}

	/***
	 * 获取Android设备IMEI
	 * */
	public static string getIMEI()
	{
		string imei = string.Empty;
		try {
			AndroidJavaClass externClass =  new AndroidJavaClass ("com.gardevio.tools.ExternalCall");
			imei = externClass.CallStatic<string> ("getIMEI").ToString();
		} catch (Exception) {

		}
		return imei;
	}

	/***
	 * 获取手机型号
	 * */
	public static string getMoblieType(){
		// Unlike getMAC and getIMEI, this starts as null, so a failure logs the message and
		// returns null rather than an empty string.
		string mobileType = null;
		try{
			AndroidJavaClass externClass = new AndroidJavaClass("com.gardevio.tools.ExternalCall");
			mobileType = externClass.CallStatic<string>("getMobileType").ToString();
		}catch(Exception e){
			UnityEngine.Debug.LogError(e.Message);
		}
		return mobileType;
	}
	
	public static void checkAgent() {

		// DontDestroyOnLoad keeps the agent across scene loads, so answers to requests that are
		// still pending can still reach it.
		if (mInstance == null) {
			mInstance = new GameObject("_EXTERN_AGENT");
			DontDestroyOnLoad(mInstance);
			mInstance.AddComponent<ExternalInterface>();
		}
	}

	public void androidCallBack(string data)
	{
		// Expects a JSON object whose "cmdid" holds the request id, e.g. {"cmdid":3,"data":"ok"}
		// runs the callback stored under id 3 with "ok".
		var dataTable = MiniJSON.jsonDecode(data) as Hashtable;
		Debug.Log(data);
		Debug.Log(dataTable["data"]);
		ExternalInterface.iosCallBack(Convert.ToInt32(dataTable["cmdid"]),(dataTable["data"].ToString()));
	}

	public static void SetJPushAliasAndTags(string user_id,string lang,string platform,string version)
	{
		Hashtable dic = new Hashtable();
		dic.Add("user_id",user_id);
		dic.Add("language",lang);
		// The platform value comes from UserData.loginType, not from the platform argument.
		dic.Add("platform",UserData.loginType.ToString());
		dic.Add("version",version);

		// The whole table goes to Java as one JSON string argument.
		object[] args = {MiniJsonExtensions.toJson(dic)};
		
		// A failed Java call is swallowed, as the other bridge calls do.
		try {
			AndroidJavaClass externClass =  new AndroidJavaClass ("com.gardevio.tools.ExternalCall");
			if (externClass != null)
			{
				externClass.CallStatic("setJPushAliasAndTags",args);
			}
		} catch (Exception) {
		}
	}

}
