using System.Collections;
using UnityEngine;

/// <summary>Looks through the server config's options for running activities.</summary>
public static class ActivityManager
{
	public static void CheckForActivity(Hashtable options)
	{
		foreach (DictionaryEntry e in options) {
			if (e.Key.ToString().Contains("Activity")) {
				Debug.Log("activity " + e.Key + " = " + e.Value);
			}
		}
	}
}
