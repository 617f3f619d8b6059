/*
 * Locale identifiers in language_REGION form, shared as static strings.
 */
using UnityEngine;

public static class Locale
{
    /// <summary>
    /// These fields are static but not readonly, so any code can reassign them.
    /// </summary>
    public static string zh_CN = "zh_CN";
    public static string zh_TW = "zh_TW";
    public static string zh_HK = "zh_HK";
    public static string en_US = "en_US";
    public static string en_UK = "en_UK";
    public static string ja_JP = "ja_JP";
    public static string fr_FR = "fr_FR";
}
