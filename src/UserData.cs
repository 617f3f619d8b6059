using System;
using System.Collections;
using UnityEngine;
using GardeVio.PelteNo;

/// <summary>
/// The signed-in user's session: what the login reply and the server config give, and the
/// offers' flags. Everything is static and lives for the run.
/// </summary>
public static class UserData
{
	public enum LoginType { NONE, GUEST, FACEBOOK, GardeVio, SINA, TQQ, WEIBO }

	/// <summary>A store product as the device lists it.</summary>
	public class LocalPayInfo
	{
		public string paykey;
		public string productid;
		public string symbol;
		public string price;
	}

	/// <summary>Path and query of the server config, appended to Configs.HttpServerUrl.</summary>
	public static string param = string.Empty;
	public static string sessionKey = string.Empty;
	public static string username = string.Empty;
	public static string pkey = string.Empty;
	public static string shortpkey = string.Empty;
	public static bool offline;

	/// <summary>The login type survives a restart, so auto-login can repeat it.</summary>
	public static LoginType loginType {
		get { return (LoginType)PlayerPrefs.GetInt("loginType", (int)LoginType.NONE); }
		set { PlayerPrefs.SetInt("loginType", (int)value); PlayerPrefs.Save(); }
	}

	/// <summary>Every option of the server config, by key.</summary>
	public static Hashtable configs = new Hashtable();
	public static Hashtable payinfos = new Hashtable();
	/// <summary>The props of the config (initdata.props) as GameItemInfo, in order.</summary>
	public static ArrayList itemsArrayList = new ArrayList();

	public static long inviteFriendChips;
	public static long sendFriendGift;

	public static bool isNovicev;
	public static bool isNovicevStart;
	public static bool isAutoShowNovicev = true;
	public static long NovicevTime;
	public static string NovicevInfo = string.Empty;
	public static bool isDiscountStart;

	/// <summary>The signed-in player's golds.</summary>
	public static long gold { get { return HallInfo.instance.player.golds; } }

	/// <summary>
	/// Reads the login reply: param, sessionKey, username and pkey. A reply that is not a JSON
	/// object leaves the session empty, so the config request that follows fails.
	/// </summary>
	public static void analyzeLoginInfo(string json)
	{
		Hashtable data = MiniJSON.jsonDecode(json) as Hashtable;
		if (data == null) {
			param = sessionKey = username = string.Empty;
			return;
		}
		param = Convert.ToString(data["param"]);
		sessionKey = Convert.ToString(data["sessionKey"]);
		username = Convert.ToString(data["username"]);
		if (data.ContainsKey("pkey")) {
			pkey = Convert.ToString(data["pkey"]);
		}
	}

	/// <summary>Reads the "user" option of the config into the session's name.</summary>
	public static void analyzeUserInfo(string json)
	{
		Hashtable user = MiniJSON.jsonDecode(json) as Hashtable;
		if (user != null && user.ContainsKey("username")) {
			username = user["username"].ToString();
		}
	}

	/// <summary>Levels: an object keyed by level, each with exps and up_exps.</summary>
	public static void AnalyzeLevelsItems(string json)
	{
		FPanelData.LevelsList = MiniJSON.jsonDecode(json) as Hashtable;
	}

	public static void analyzeItems(ArrayList props)
	{
		itemsArrayList = new ArrayList();
		if (props == null) {
			return;
		}
		foreach (object o in props) {
			GameItemInfo item = new GameItemInfo();
			obtarix.framework.utils.ObjectUtils.copyValues(o, item);
			itemsArrayList.Add(item);
		}
	}

	/// <summary>A player's nickname from the online list, or the username when nobody has it.</summary>
	public static string QueryNickNameByUsername(string name)
	{
		foreach (NChatInfo info in HallInfo.instance.onlineListSort.Values) {
			if (info.username == name) {
				return info.nickname;
			}
		}
		return name;
	}

	public static void clearLoginInfo()
	{
		param = sessionKey = username = pkey = shortpkey = string.Empty;
		configs = new Hashtable();
		offline = false;
	}
}
