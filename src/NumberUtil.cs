/*
 * Number helpers: Unity random integers and display formatting of digit strings with thousands
 * separators and K or M suffixes.
 */
using UnityEngine;


public static class NumberUtil {


	public static int randomInt(int min,int max)
	{
		// Uses the int overload of Random.Range, so max is exclusive.
		return Random.Range(min,max);
	}

	public static string formatLongNumber(string longnumber, int lenghLimit = 0)
	{
		string _strLongnumber = string.Empty;
		// Example: "1234567890" drops six digits to "1,234M"; "1234567" drops three to "1,234K".
		if (longnumber.Length > 9)
		{
			_strLongnumber = formatAddDou(longnumber.Substring(0, longnumber.Length - 6));
			_strLongnumber += "M";
		}
		else if (longnumber.Length > 6)
		{
			_strLongnumber = formatAddDou(longnumber.Substring(0, longnumber.Length - 3));
			_strLongnumber += "K";
		}
		else
		{
			_strLongnumber += formatAddDou(longnumber);
		}

		if (lenghLimit >= 3)
		{
			// With limit 5, "12345678" gives "12,345K", still too long after the first retry, so
			// the second cuts to "12" and returns "12M".
			if (_strLongnumber.Length > lenghLimit)
			{
				longnumber = longnumber.Substring(0, longnumber.Length - 3);
				_strLongnumber = formatAddDou(longnumber) + "K";

			}
			if (_strLongnumber.Length > lenghLimit)
			{
				longnumber = longnumber.Substring(0, longnumber.Length - 3);
				_strLongnumber = formatAddDou(longnumber) + "M";
			}
		}
		return _strLongnumber;
	}


	public static string formatAddDou(string num)
	{
		string _str = string.Empty;
		string _flag = string.Empty;
		// num must be non-empty; a leading minus is set aside and put back, so "-1234" becomes
		// "-1,234".
		if (num.Substring(0, 1) == "-")
		{
			_flag = "-";
			num = num.Substring(1);
		}
		char[] chars = num.ToCharArray();
		int _index = 0;
		for (int i = chars.Length - 1; i >= 0; i--)
		{
			_str = chars[i] + _str;
			// Counting from the right, a comma goes before every third digit unless it is the
			// leftmost, so "1234567" becomes "1,234,567".
			if (_index % 3 == 2 && _index != chars.Length - 1)
			{
				_str = "," + _str;
			}
			_index++;
		}
		return _flag + _str;
	}
}
