/*
 * Holds shared static settings: server base addresses, endpoints built from them, device-type
 * labels and a field-name table. The login and version-display code reads these directly.
 */
using UnityEngine;
using System.Collections;


public static class Configs 
{
	/// <summary>
	/// Null until assigned. Concatenating a null string adds nothing, so a URL built before
	/// assignment carries an empty value here.
	/// </summary>
	public  static string version = null;
	public static string devicetype =null;
	public static string bundleid= null ;
	public static string downloadURL ;


	/// <summary>
	/// The endpoints below are concatenated from this value once, when the class initializes.
	/// Reassigning it later leaves them unchanged.
	/// </summary>
	public static string HttpServerUrl = "http://9d.gameserver.example";
  
	public static int GameType = 8;
	
	public static string CyradorUrl = "http://www.portal.example/index.php";
	
	public static string CyradorPokerUrl = "http://www.pokerweb.example";

	
	
	public static string HttpServerTencentWeiBoUrl = HttpServerUrl+"/tqq/mobile.php?";
	
	public static string HttpServerSinaWeiBoUrl = HttpServerUrl+"/weibo/mobile.php?";
	
	public static string HttpServerAvatarUrl1 = HttpServerUrl+"/main/avatar.php?id=";
	
	public static string HttpServerAvatarUrl = HttpServerUrl+"/main/avataragent.php?id=";
	
	public static string HttpServerAvatarUrlUid = HttpServerUrl+"/main/avatar.php?uid=";

  	
    public static string CdnServer = "http://cdn.gameserver.example/9d";
	
	public static string UserInfo = HttpServerUrl+"/main/personal.php";
	
	
	public static string TYPE_SAMSUNG  = "samsung";

	public static string TYPE_AMAZON   = "amazon";

	public static string TYPE_SMS   = "SMS";
	
	/// <summary>
	/// Pairs one field name with another. Most pairs repeat the key, but a few differ, e.g. "chip"
	/// to "golds".
	/// </summary>
	public static Hashtable FRIEND = new Hashtable(){
 	{"logindate","logindate"},
	{"seatNum","seatNum"},
	{"headImageUrl","avatar"},
	{"username","username"},
	{"name","nickname"},
	{"uid","uid"},
	{"pid","pid"},
	{"sex", "gender"},
	{"chip","golds"},
	{"friendsbonus","friendsbonus"},
	{"chipRank","chipRank"},
	{"exps","exps"},
	{"rank","rank"},
	{"level","level"},
	{"levelRank","levelRank"},
	{"vip","vip"},
	{"usercp","usercp"},
	{"roomid","roomid"},
	{"tableid","tableid"},
	{"friendsbonus_send","friendsbonus_send"},
	{"homeurl","homeurl"}};

	
	

}
