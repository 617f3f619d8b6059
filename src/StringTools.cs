/*
 * String helpers for URL decoding, MD5 hex digests and building a signed query string.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class StringTools
{
	public static string urlDecode(string str)
	{
		return WWW.UnEscapeURL(str);
	}
			
	public static string md5( string strToEncrypt )
	{
		UTF8Encoding ue = new UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hash bytes to a string (base 16)
		string hashString = "";
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Two lowercase hex digits per byte give 32 characters for the 16-byte digest, so the
			// final padding changes nothing.
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		return hashString.PadLeft(32, '0');
	}
					
	public static string EncryptVars(Hashtable vars, string privatekey)
	{
		//加密参数
		ArrayList stringArr = new ArrayList();		
		foreach (DictionaryEntry entry in vars)
		{
			stringArr.Add(entry.Key + "=" + WWW.EscapeURL(entry.Value as string));
		}
		// Sorting with the default comparer makes the result independent of Hashtable enumeration
		// order.
		stringArr.Sort();//根据字母排序
		string paramsSrt = string.Join("&",(string[])stringArr.ToArray(typeof(string)));//串联在一起
		// The ssid digest covers the escaped, joined pairs lowercased with the key appended, as in
		// md5("a=1&b=2" + privatekey).
		paramsSrt = paramsSrt + "&ssid=" + md5(paramsSrt.ToLower() + privatekey);//MD5加密,在没有转义的串上最后加入密钥,得到ssid.
		return paramsSrt;
	}


}
