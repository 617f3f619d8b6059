/*
 * Keeps the active language code and its text table, persisting the player's choice in PlayerPrefs
 * and serving strings by key through getLang.
 */
using System.Collections.Generic;
using GardeVio.Lang;
using UnityEngine;
public static class LangPack
{
	public static string GameSettingLang
	{
		get
		{
			return PlayerPrefs.GetString("Lang3", null);
		}
		set
		{
			PlayerPrefs.SetString("Lang3", value);
			// Switches the active table before Save; a code absent from packs throws here, leaving
			// the key set but unsaved and skipping callExtern.
			defaultLang = value;
			PlayerPrefs.Save();
			ExternalInterface.callExtern(223, null, value);
		}
	}

	private static string _deflang = "zh_TW";
	public static string defaultLang
	{
		get
		{
			return _deflang;
		}
		set
		{
			_deflang = value;
			def_langPack = packs[_deflang].pack;
		}
	}
	public static bool isChinese
	{
		get
		{
			string deflang = _deflang;
			return deflang == Lang_zh_CN || deflang == Lang_zh_TW || deflang == Lang_zh_HK;
		}
	}
	public static string Lang_zh_CN = "zh_CN";
	public static string Lang_zh_TW = "zh_TW";
	public static string Lang_zh_HK = "zh_TW";
	public static string Lang_en_US = "en_US";
	public static string Lang_en_UK = "en_UK";
	public static string Lang_ja_JP = "ja_JP";
	public static string Lang_fr_FR = "fr_FR";
	private static Dictionary<string, string> def_langPack = GardeVio.Lang.LangTwPackage.lang_TW;
	/// <summary>
	/// Static initializers run in textual order, so the Lang_ fields above must stay earlier or
	/// these keys would be null.
	/// </summary>
	private static Dictionary<string, GardeVio.Lang.baseLang> packs = new Dictionary<string, GardeVio.Lang.baseLang>
	{
		{
			Lang_zh_TW,
			new GardeVio.Lang.baseLang(GardeVio.Lang.LangTwPackage.lang_TW)
		},
		{
			Lang_en_US,
			new GardeVio.Lang.baseLang(GardeVio.Lang.LangENPackage.lang_EN)
		},
		{
			Lang_zh_CN,
			new GardeVio.Lang.baseLang(GardeVio.Lang.LangCNPackage.lang_CN)
		}
	};

	/// <summary>
	/// Returns defaultValue, "" unless given, for keys missing from the active table.
	/// </summary>
	public static string getLang(string key, string defaultValue = "")
	{
		if (def_langPack.ContainsKey(key))
		{
			return def_langPack[key];
		}
		return defaultValue;
	}
}
