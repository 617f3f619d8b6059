/*
 * Handles the results of tagged HTTP requests and loads the in-app pay product list. A guest or
 * Facebook login response is parsed into UserData and records the login type, then the server
 * config XML is requested with this same object as the result receiver. The XML response becomes a
 * key/value table stored in UserData.configs, and its entries fill user, room, hall,
 * friend-ranking and activity state. The pay list comes from an external call, is cached in
 * PlayerPrefs, and is fetched again after a delay when nothing is available.
 */
using System;
using System.Collections;
using UnityEngine;
using obtarix.framework;
using obtarix.framework.utils;
using GardeVio.PelteNo;
using System.Xml;

/// <summary>
/// Requests are created with this object as the receiver, so results come back through the
/// interface methods below and are told apart only by their integer tag.
/// </summary>
public class WebLoginManager : BGIRequestResult {

	private static WebLoginManager _instance;
	
	/// <summary>
	/// These tags are matched in the if/else chains of requestSuccessed and requestFail, so each
	/// value must stay distinct.
	/// </summary>
	private const int guestHttpLoginRequestTag = 1;
	private const int facebookHttpLoginRequestTag = 2;
	private const int xmlHttpRequestTag = 3;
	private const int checkVerTag = 4;
	
	public string sysboard = string.Empty;
	
	public WebLoginManager()
	{
	}
	
	#region BGIRequestResult implementation
	/// <summary>
	/// In the login branches, the login info is parsed and the login type is set before
	/// getServerXML is called, so the XML request follows a parsed login.
	/// </summary>
	void BGIRequestResult.requestSuccessed (string responeStr, int requestTag)
	{
		if (requestTag == guestHttpLoginRequestTag) { 
			Debug.Log ("#######Guest Http Login Respone:" + responeStr);	
			Debuger.log ("Guest Http Login Successed!");
			UserData.analyzeLoginInfo (responeStr);
			UserData.loginType = UserData.LoginType.GUEST;		
			getServerXML ();			
		} else if (requestTag == facebookHttpLoginRequestTag) {
			Debug.Log ("Facebook Http Login Respone:" + responeStr);
			Debuger.log ("Facebook Http Login Successed!");
			UserData.analyzeLoginInfo (responeStr);
			UserData.loginType = UserData.LoginType.FACEBOOK;
			getServerXML ();
		} else if (requestTag == xmlHttpRequestTag) {
			Debug.Log ("Get Server XML  Respone:" + responeStr);	
			Debuger.log ("Get Server XML Successed!");	
			handleServerXML (responeStr);
		}else if(requestTag == checkVerTag){
			Debuger.log("check version successed");
		}
	}
	
	/// <summary>
	/// Failures are only logged, and nothing is retried; a failed checkVerTag request matches no
	/// branch and produces no output.
	/// </summary>
	void BGIRequestResult.requestFail (int requestTag)
	{
		if (requestTag == guestHttpLoginRequestTag) { 
			Debug.Log ("Guest Http Login Fail");		
			Debuger.log ("Guest Http Login Fail!");
		} else if (requestTag == facebookHttpLoginRequestTag) {
			Debug.Log ("facebook Http Login Fail");	
			Debuger.log ("FaceBook Login Fail!");
		} else if (requestTag == xmlHttpRequestTag) {
			Debug.Log("Get Server XML Fail");	
			Debuger.log ("Get Server XML Fail!");
		}
	}

	void BGIRequestResult.requestSuccessedTexture (Texture texure, int requestTag)
	{

	}
	#endregion

	/// <summary>
	/// The instance is created on first access and the same object is returned after that.
	/// </summary>
	public static WebLoginManager instance {
		
		get {
			if (_instance == null)
				_instance = new WebLoginManager ();
			
			return _instance;
		}
	}

	/// <summary>
	/// When payinfos already has entries, the method returns early, so the list is loaded once
	/// unless it is cleared somewhere else.
	/// </summary>
	public void loadAppPayInfoList() {
		if(UserData.payinfos.Count>0) {
			return;
		}
        ExternalInterface.callExtern(6, new ExternalInterfaceCallback(onListBack));		
	}
	
	/// <summary>
	/// Empty or null data falls back to the copy cached in PlayerPrefs, and a non-empty response
	/// replaces that cache.
	/// </summary>
	private void onListBack (string data) {
		if(data==null||data.Length==0) {
			data = PlayerPrefs.GetString("loadAppPayInfoList");
		} else {
			PlayerPrefs.SetString("loadAppPayInfoList",data);
			PlayerPrefs.Save();
		}
		// When both the response and the cache are empty, loadAppPayInfoList is queued again
		// through FrameDelayCall with the value 600, and the method returns without touching
		// payinfos.
		if(data==null||data.Length==0) {
				FrameDelayCall.Add(new FrameDelayCall.DelayCall(loadAppPayInfoList),600,null,false,false);
				return;
		}
		
		Debuger.log("########pay info back##########");
		Debuger.log(data);
		Debuger.log("########pay info back end#######");
		// Each array element is read as a Hashtable with the keys ProductIdentifier, ProductID,
		// PriceSymbol and Price; payinfos is cleared first and then refilled, keyed by
		// ProductIdentifier.
		ArrayList array = MiniJSON.jsonDecode(data) as ArrayList;
		UserData.payinfos.Clear();
		for(int i = 0;i<array.Count;i++) {
			Debug.Log(MiniJSON.jsonEncode(array[i]));
			UserData.LocalPayInfo LPI = new UserData.LocalPayInfo();
			LPI.paykey = (array[i] as Hashtable)["ProductIdentifier"].ToString();
			LPI.productid = (array[i] as Hashtable)["ProductID"].ToString();
			LPI.symbol = (array[i] as Hashtable)["PriceSymbol"].ToString();
			LPI.price = (array[i] as Hashtable)["Price"].ToString();
			Debug.Log((LPI.paykey));
			UserData.payinfos.Add(LPI.paykey,LPI);
		}
		Debug.Log("####nu:"+UserData.payinfos.Count);
	}


	
	public void getServerXML ()
	{	
		// The URL is the server URL, then UserData.param, then the debug query parameter, all
		// joined as plain strings.
		string xmlUrl = Configs.HttpServerUrl + UserData.param+"&debug=devuser";
		Debug.Log ("Get Server XML URL:" + xmlUrl);
		BGHttpRequest.newRequest (this, BGHttpRequest.RequestType.TEXT, xmlUrl, xmlHttpRequestTag, 20, false);
	}	
	
	
	public void handleServerXML (string inStr)
	{   
		
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (inStr);
		// Each config item has the form <item key="..">text</item> under /config/options.
		XmlNodeList itemNodes = xmlDoc.SelectNodes("/config/options/item");
		
		Hashtable hash = new Hashtable();
		// UserData.configs is pointed at the table before it is filled, so both names refer to the
		// same Hashtable.
		UserData.configs = hash;
		foreach(XmlNode itemNode in itemNodes){					
			String key = itemNode.Attributes["key"].Value;
			// When a key appears more than once, the first value is kept; for example, two "pkey"
			// items keep the first text.
			if(!hash.ContainsKey(key)){
				hash.Add(key,itemNode.InnerText); 				
			}
		}
		Hashtable initdata = null;
		// The initdata entry holds JSON and is decoded to a Hashtable; later steps read lottery,
		// props, worldranks, smile and other sections from it.
		if(hash.ContainsKey("initdata")){
			initdata = MiniJSON.jsonDecode((string)hash["initdata"] ) as Hashtable;
        }

		if(initdata.ContainsKey("lottery") ) {
			HallInfo.instance.roomsLottery = initdata["lottery"] as Hashtable;
		}

	if(UserData.configs.ContainsKey("allChipAmountArr")){
		RoomData.analyzeCoinsList((string)UserData.configs["allChipAmountArr"]);
	}	
	
	// Each config entry is sent to its handler by key, and keys that match no branch are skipped.
	foreach(DictionaryEntry item in UserData.configs){
		string key = (string)item.Key;
		string value = (string)item.Value;
		// A parse error in one entry is logged and does not stop the others; for example, a
		// non-numeric sendFriendGift still lets user and Levels apply.
		try{		
			if(key.Equals( "user" )){
					UserData.analyzeUserInfo(value);
					HallInfo.instance.player.fromObject (MiniJSON.jsonDecode (value));
			} else if(key.Equals("Channels" )){
              RoomData.analyzeChannelInfo(value);
            } else if(key.Equals("pkey")) {
              UserData.pkey = value;
			} else if(key.Equals("shortpkey")) {
				UserData.shortpkey = value;
            } else if(key.Equals("offline")) {
              // Case is ignored here, so "TRUE" or "True" both become true, and any other text
              // becomes false.
              UserData.offline = value.ToLower ().Equals("true");
            } else if(key.Equals("ChatServices")) {
              RoomData.analyzeChatServicesInfo(value);
            } else if(key.Equals("RoomServices")) {
              RoomData.analyzeRoomServicesInfo(value);
            } else if(key.Equals("Levels")) {
              	UserData.AnalyzeLevelsItems(value);
            } else if(key.Equals("inviteFriendSend")) {
                UserData.inviteFriendChips = long.Parse(value);
            }else if(key.Equals("sendFriendGift")) {
				UserData.sendFriendGift = long.Parse(value);
            }
		} catch (Exception e){Debug.LogException(e);}
	}

	Debug.Log(UserData.configs["platformfriends"]);
	Debug.Log(UserData.configs["gamefriends"]);
	
	HallInfo.instance.sysboard = (string)hash["sysboard"];
	HallInfo.instance.player.rebate = hash["vipbonus"].ToString();


	ArrayList propsList = initdata["props"] as ArrayList;

	UserData.analyzeItems(propsList);
	
	if (initdata.ContainsKey ("fourhour")) {
			HallInfo.instance.fourhour = initdata["fourhour"] as Hashtable;			
	}
	
	if(initdata.ContainsKey ("systime")) {
		HallInfo.instance.systime = int.Parse(initdata["systime"].ToString());
	}
	
	if(initdata.ContainsKey ("growing")) {
		HallInfo.instance.growing = initdata["growing"] as ArrayList;
	}
	
	if(initdata.ContainsKey ("propTotal")) {
		HallInfo.instance.player.salayNum = int.Parse(initdata["propTotal"].ToString () );
	}

	// The golds and level lists are converted to FriendInfo items; the friend panels are refreshed
	// after that, and the golds list is also shared with SnsUserInfo.
	Hashtable worldranks= initdata["worldranks"] as Hashtable;
	 FPanelData.worldRanksGolds =  ObjectUtils.replaceArrayItems(worldranks["golds"] as ArrayList, typeof(FriendInfo),Configs.FRIEND) ;
	//leve ranks
	FPanelData.worldRankLevel = ObjectUtils.replaceArrayItems(worldranks["level"] as ArrayList,typeof(FriendInfo),Configs.FRIEND);
 		
	 FPanelFriendRefresh.setFriendsList();
	 FPCardFriendRefresh.setCardFriendsList();
   	 SnsUserInfo.instance.golds = FPanelData.worldRanksGolds;

   	 // Each smile entry is mapped to a SmileObj, with its pid and deadline fields copied under the
   	 // same names.
   	 HallInfo.instance.smileArr = ObjectUtils.replaceArrayItems<SmileObj>(initdata["smile"] as ArrayList,DataUtil.Hash(
		          "pid", "pid",
		          "deadline", "deadline"));

	// A value of "1" sets isNovicev to true; any other value clears both isNovicev and
	// isAutoShowNovicev; a missing key leaves both unchanged.
	if(hash.ContainsKey("regThirtyActivity")){
		if(hash["regThirtyActivity"].ToString ().Equals("1")) {
			UserData.isNovicev = true;
		} else  {
			UserData.isAutoShowNovicev= UserData.isNovicev =false;
		}
	}

	if(hash.ContainsKey("remainingTime")){
		UserData.NovicevTime = long.Parse(hash["remainingTime"].ToString ());
	}
	if(hash.ContainsKey("regThirtyTitle")){
		UserData.NovicevInfo = hash["regThirtyTitle"].ToString ();
	}
	
	// The whole config table goes to ActivityManager last, after all the state above has been set.
	ActivityManager.CheckForActivity(hash);
	Debuger.log ("process xml success");
	}
}
