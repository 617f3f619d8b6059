/*
 * Routes social logins through ExternalInterface.callExtern, with a numeric code per action and a
 * callback for the reply. Each handleLogin decodes the reply JSON and stores the token in its
 * class's static field. When a token key is present, it hands the token to the login scene manager
 * for the matching HTTP login. The two Weibo classes also post feeds by wrapping the description
 * in a JSON object for the native call.
 */
using System.Security.Cryptography;
using System;
using System.Collections;
using LitJson;
using System.Xml.Serialization;
using UnityEngine;



internal static class FacebookPlugin
{
	public static string token = null;

	public static void login()
	{
		Debuger.log("facebooklogin click");
		ExternalInterface.callExtern(1, new ExternalInterfaceCallback(handleLogin));
	}
	
	public static void handleLogin(string loginJsonStr)
	{
		Debuger.log(loginJsonStr);

		// Null or empty callback data ends the login quietly, and no error is shown.
		if (string.IsNullOrEmpty(loginJsonStr))
		{
			return ;
		}
		Hashtable msg = MiniJSON.jsonDecode(loginJsonStr) as Hashtable;
		if (msg == null)
		{
			return ;
		}
		string status = Convert.ToString(msg["status"]);
		// Without a token key nothing happens, so the static token keeps whatever value it had
		// before.
		if (msg.Contains("token"))
		{
			token = msg["token"].ToString();
			LoginSceneManager.onlyone.facebookHttpLogin(token);
		}
	}
	private static void feedCallback(string json)
	{
		
	}
	
}

internal static class SinaWeiboPlugin
{
	public static string token = null;
	
	public static void login()
	{
        Debuger.log("SinaWeiboPlugin Login  click");
        ExternalInterface.callExtern(10, new ExternalInterfaceCallback(handleLogin));
    }

	public static void handleLogin(string loginJsonStr)
	{
		if (string.IsNullOrEmpty(loginJsonStr))
		{
			return ;
		}

		Debuger.log(loginJsonStr);
		
		Hashtable msg = MiniJSON.jsonDecode(loginJsonStr) as Hashtable;
		if (msg.Contains("token"))
		{
			string status = Convert.ToString(msg["status"]);
			token = msg["token"].ToString();
		
			LoginSceneManager.onlyone.sinaWeiboHttpLogin(token);
		}
	}
	
	public static void sendFeed(string description)
	{
		// An empty description sends nothing and never triggers feedFinish.
		if (string.IsNullOrEmpty(description))
		{
			return ;
		}
		// LitJson serializes this as a single-key object; for example, "hi" becomes
		// {"description":"hi"}.
		JsonData feedData = new JsonData();
		feedData["description"] = description;
		string json = feedData.ToJson();
		
		ExternalInterface.callExtern(12, new ExternalInterfaceCallback(feedFinish),json);
	}
	
	public static void feedFinish(string resultString)
	{
	}

}


internal static class TencentWeiboPlugin
{
	public static string token = null;
	public static string openid;
	public static void login()
	{
		MonoBehaviour.print("TencentWeiboPlugin Login  click");
		ExternalInterface.callExtern(11, new ExternalInterfaceCallback(handleLogin));
	}
	
	public static void handleLogin(string loginJsonStr)
	{
		if (string.IsNullOrEmpty(loginJsonStr))
        {
            return;
        }
		
		MonoBehaviour.print (loginJsonStr);
		
		Hashtable msg = MiniJSON.jsonDecode(loginJsonStr) as Hashtable;
		if (msg.Contains("token"))
		{
			string status = Convert.ToString(msg["status"]);

			token = msg["token"].ToString();
			
			// The Tencent login also reads openid next to the token, because its HTTP login takes
			// both values.
			openid = msg["openid"].ToString();
			
			LoginSceneManager.onlyone.tencentWeiboHttpLogin(token, openid);
		}

	}
	
	public static void sendFeed(string description)
	{
		if (string.IsNullOrEmpty(description))
		{
			return ;
		}
		JsonData feedData = new JsonData();
		feedData["description"] = description;
		string json = feedData.ToJson();
		
		ExternalInterface.callExtern(13, new ExternalInterfaceCallback(feedFinish),json);
	}
	
	public static void feedFinish(string resultString)
	{
	}
	
}
