using UnityEngine;
using System.Text;
using System.Text.RegularExpressions;


public static class FPComTools 
{
	/// <summary>
	/// Determines whether the specified str number is number.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the specified str number is number; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='strNumber'>
	/// String number.
	/// </param>
	public static bool IsNumber(string strNumber)
	{
		// Any string containing a period returns false here, so the decimal patterns below never
		// see one; null input throws on Contains.
		if( strNumber.Contains(".") )
        {
            return false;
        }
        Regex userName = new Regex(@"[^0-9.-]"); //1、不能输入字母；
        Regex userName1 = new Regex(@"[0-9]*[.][0-9]*[.][0-9]*");//2、不能出现两个小数点；
        Regex userName2 = new Regex(@"[0-9]*[-][0-9]*[-][0-9]*");//3、不能出现两个负号；
        string reg = "^([.]|[0-9])[0-9]*[.]*[0-9]+$";//4、不能以小数点结尾；
        string reg1 = "^([0-9])[0-9]*$";
        // Together the checks pass only runs of one or more digits: "12" matches reg1, "-3" fails
        // both alternatives, and "" fails for want of a digit.
        Regex Reg = new Regex("("+reg+")|("+reg1+")");
        return !userName.IsMatch(strNumber) && !userName1.IsMatch(strNumber)
            && !userName2.IsMatch(strNumber) && Reg.IsMatch(strNumber);
	}



    public static string ToUnicodeString(this string str)
    {
        StringBuilder strResult = new StringBuilder();
        if (!string.IsNullOrEmpty(str))
        {
            for (int i = 0; i < str.Length; i++)
            {
                strResult.Append("\\u");
                strResult.Append(((int)str[i]).ToString("x"));
            }
        }
        return strResult.ToString();
    }


    public static string FromUnicodeString(this string str)
    {
        //直接按照【\\u】分割字符串
        StringBuilder sbu = new StringBuilder();
        if (!string.IsNullOrEmpty(str))
        {
            string[] strlist = str.Replace("\\", string.Empty).Split('u');
            try
            {
                for (int i = 1; i < strlist.Length; i++)
                {
                    //将unicode字符转为10进制整数，然后转为char中文字符  
                    sbu.Append((char)System.Convert.ToInt32(strlist[i], 16));
                }
            }
            catch (EncoderFallbackException)
            {
                // An unparseable piece falls back to Regex.Unescape on the untouched input.
                return Regex.Unescape(str);
            }
            catch (System.FormatException)
            {
                return Regex.Unescape(str);
            }
        }
        return sbu.ToString();
    }
}
