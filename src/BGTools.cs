using System;
using UnityEngine;

/// <summary>Small helpers: finding a named descendant, and what the device says about itself.</summary>
public static class BGTools
{
	/// <summary>The first object named name under root (root itself included), active or not.</summary>
	public static GameObject FindChild(GameObject root, string name)
	{
		if (root == null) {
			return null;
		}
		if (root.name == name) {
			return root;
		}
		foreach (Transform child in root.transform) {
			GameObject found = FindChild(child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public static string GetDeviceID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static string GetDeviceModel()
	{
		return SystemInfo.deviceModel;
	}

	public static string GetDeviceName()
	{
		return SystemInfo.deviceName;
	}

	/// <summary>The device family the server prices and lists for: android, iphone, ipad or pc.</summary>
	public static string GetDeviceLoginModel()
	{
		if (Application.platform == RuntimePlatform.Android) {
			return "android";
		}
		return Base.IOS_IPHONE ? "iphone" : (Base.IOS_IPAD ? "ipad" : "pc");
	}

	public static string GetMacAddress()
	{
		return ExternalInterface.getMAC();
	}

	/// <summary>An id made once on this device and kept.</summary>
	public static string GetNewID()
	{
		string id = PlayerPrefs.GetString("newid", string.Empty);
		if (id.Length == 0) {
			id = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString("newid", id);
			PlayerPrefs.Save();
		}
		return id;
	}

	/// <summary>The push-notification token the device registered, empty before it has one.</summary>
	public static string GetToken()
	{
		return PlayerPrefs.GetString("devicetoken", string.Empty);
	}
}
