// Stand-in for the Unity 4 engine's Android bridge (AndroidJavaClass / AndroidJavaObject) and, behind
// it, for the phone's native side: the activity's unityCall(cmd, id, data), which answers through
// UnitySendMessage("_EXTERN_AGENT", "androidCallBack", {"cmdid","data"}) on the main thread a frame
// later, and the static helpers of the project's Java class. No device: plain values. Every payment
// answers unpaid, and Facebook / Weibo / QQ sign-in answer cancelled; only a test's own call to
// Device.AnswerPaymentsPaid() makes a payment answer paid.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) { Device.Call(className, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)Device.Call(className, methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Device.Call(className, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Device.Call(className, methodName, args); }
		public T Get<T>(string fieldName) { return GetStatic<T>(fieldName); }

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>The phone's native side, as the project's Java bridge answers it.</summary>
	public static class Device
	{
		static bool paid;
		/// <summary>Every native command the code sent: "cmd id data".</summary>
		public static readonly List<string> commands = new List<string>();
		public static string language = "zh-Hant";
		public static string areaCode = "TW";

		/// <summary>For a test of a paid purchase only: from now on a payment answers paid.</summary>
		public static void AnswerPaymentsPaid() { paid = true; }

		public static void Reset() { paid = false; commands.Clear(); }

		internal static object Call(string className, string method, object[] args)
		{
			switch (method) {
				case "unityCall":
					unityCall(Convert.ToInt32(args[0]), Convert.ToInt32(args[1]), args.Length > 2 ? args[2] as string : null);
					return null;
				case "getMAC": return "02:00:00:00:00:00";
				case "getIMEI": return "000000000000000";
				case "getMobileType": return "0";
				default:
					Debug.Log("device: " + className + "." + method + " (" + args.Length + " args)");
					return null;
			}
		}

		static void unityCall(int cmd, int id, string data)
		{
			commands.Add(cmd + " " + id + " " + data);
			string answer = Answer(cmd);
			if (answer == null || id < 0) return;
			string json = "{\"cmdid\":" + id + ",\"data\":" + Quote(answer) + "}";
			Engine.Post(() => {
				GameObject agent = GameObject.Find("_EXTERN_AGENT");
				if (agent != null) agent.SendMessage("androidCallBack", json, SendMessageOptions.DontRequireReceiver);
			});
		}

		/// <summary>The reply to a command, or null for one that the native side does not answer.</summary>
		static string Answer(int cmd)
		{
			switch (cmd) {
				case 1: return "{\"status\":\"1\"}";                      // Facebook sign-in: cancelled, no token
				case 10: case 11: return "";                              // Weibo / QQ sign-in: cancelled
				case 12: case 13: case 21: return "";                     // feeds, run an app
				case 2: case 3: case 121: case 225: return "{\"status\":\"1\"}"; // invites, like, send SMS: not done
				case 123: return "";                                      // Facebook friends: none
				case 5: return "{\"status\":\"1\"}";                      // avatar upload: cancelled
				case 6: return "[]";                                      // the store's product list: empty
				case 17: return "[]";                                     // installed apps: none
				case 20: return "{\"langareacode\":\"" + areaCode + "\",\"appleLang\":\"" + language + "\"}";
				case 7: case 14: return paid ? "{\"status\":\"0\"}" : "{\"status\":\"1\"}";
				case 222: return "{\"status\":\"1\"}";                    // carrier order: unpaid
				default: return null;
			}
		}

		static string Quote(string s)
		{
			StringBuilder b = new StringBuilder("\"");
			foreach (char c in s) {
				if (c == '"' || c == '\\') b.Append('\\');
				b.Append(c);
			}
			return b.Append('"').ToString();
		}
	}
}
