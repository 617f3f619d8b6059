/*
 * Converts strings between half-width and full-width character forms by shifting code points, and
 * rewrites HTML font color tags into bracketed color markup. Each converter copies the input into
 * a char array, edits it in place and returns a new string.
 */
using UnityEngine;

public class BanjiaoQuanjiaoTool : MonoBehaviour
{
    //半角转换为全角
    public static string ToSBC(string input)
    {
        //半角转全角：
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (c[i] == 32) //空格
            {
                // The space maps to U+3000 directly, since 32 + 65248 would give U+FF00, which is
                // outside the full-width range.
                c[i] = (char)12288;
                continue;
            }
            // Printable ASCII 33–126 shifts into 65281–65374; for example, 'A' (65) becomes 65313.
            // Other chars stay unchanged.
            if (c[i] > 32 && c[i] < 127)
                c[i] = (char)(c[i] + 65248);
        }
        return new string(c);
    }

    //全角转换为半角
    public static string ToDBC(string input)
    {
        //全角转半角：
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (c[i] == 12288)
            {
                c[i] = (char)32;
                continue;
            }
            // This undoes ToSBC, so 65313 becomes 65.
            if (c[i] > 65280 && c[i] < 65375)
                c[i] = (char)(c[i] - 65248);
        }
        return new string(c);
    }
}

/// <summary>
/// html工具类
/// </summary>
public class HtmlTools
{
    /// <summary>
    /// 将font颜色标签替换为方括号颜色标记。
    /// </summary>
    public static string ReplaceColortagStrWithHex(string tagStr)
    {
        // These patterns have no regex metacharacters, so for example <font
        // color='#ff0000'>hi</font> becomes [ff0000]hi[-]. The second replace hits every '> in the
        // string.
        tagStr = System.Text.RegularExpressions.Regex.Replace(tagStr, @"<font color='#", "[");
        tagStr = System.Text.RegularExpressions.Regex.Replace(tagStr, @"'>", "]");
        tagStr = System.Text.RegularExpressions.Regex.Replace(tagStr, @"</font>", "[-]");
        return tagStr;
    }

}
