using UnityEngine;

/// <summary>
/// The platform flags the whole client chooses its layout by: phones take the 960x640 scenes and
/// the -IOS panels, tablets and PC the others. init() sets exactly one of them.
/// </summary>
public static class Base
{
	public static bool IOS_IPHONE = false;
	public static bool IOS_IPAD = false;
	public static bool PC = false;

	/// <summary>
	/// A phone is a handheld platform whose screen is wider than 3:2 (960x640 and longer); a
	/// handheld with a squarer screen is a tablet; every other platform is a PC. It also sets the
	/// app's version, device type and bundle id that the logins and the version check send.
	/// </summary>
	public static void init()
	{
		bool handheld = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
		float w = Mathf.Max(Screen.width, Screen.height);
		float h = Mathf.Min(Screen.width, Screen.height);
		IOS_IPHONE = handheld && h > 0 && w / h >= 1.5f;
		IOS_IPAD = handheld && !IOS_IPHONE;
		PC = !handheld;
		Configs.version = "1.0.0";
		Configs.devicetype = BGTools.GetDeviceLoginModel();
		Configs.bundleid = "com.gardevio.pelteno";
	}
}
