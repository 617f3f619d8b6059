using UnityEngine;

/// <summary>Statistics points of the play progress. No statistics service is reached: each is logged.</summary>
public static class CyradorStat
{
	public static void setPoint(string category, string name, string label = null)
	{
		Debug.Log("stat " + category + "/" + name + (label == null ? string.Empty : "/" + label));
	}
}

/// <summary>Statistics points of the portal's account side; logged, nothing sent.</summary>
public static class HappiStat
{
	public static void setPoint(string category, object name = null, string label = null)
	{
		CyradorStat.setPoint(category, name == null ? string.Empty : name.ToString(), label);
	}
}

/// <summary>Statistics points of the panels; logged, nothing sent.</summary>
public static class TelnoRix
{
	public static void setPoint(string category, string name, string label)
	{
		CyradorStat.setPoint(category, name, label);
	}
}
