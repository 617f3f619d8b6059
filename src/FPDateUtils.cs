/*
 * Converts between DateTime values and whole-second timestamps counted from 1970-01-01 as
 * converted by the current time zone, and formats dates with the invariant culture.
 */
using UnityEngine;
using System;
using System.Globalization;

public static class FPDateUtils 
{
	/**
     * usage:
     * 2009-11-19 11:57:00
     * yyyy/MM/dd => 2009/11/19
     * hh:mm=> 11:57
     */
	public static string getMyDate(string format, string timeLong) 
	{
		return getTime(timeLong).ToString(format, DateTimeFormatInfo.InvariantInfo);
	}
	
	public static string getMyDate(string format, DateTime time)
	{
		return time.ToString(format, DateTimeFormatInfo.InvariantInfo);
	}

	public static string getTimeStamp(DateTime dt)
	{
		DateTime d1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));   
		TimeSpan ts = dt.Subtract(d1970);
		string timeStamp = ts.Ticks.ToString();
		// There are 10^7 ticks per second, so dropping seven digits truncates to whole seconds.
		timeStamp = timeStamp.Substring(0, timeStamp.Length - 7);	// cut off unit below seconds 
		return timeStamp;
	}

	public static DateTime getTime(string strtime) {
		string timestamp = strtime;
		DateTime d1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		// Appending seven zeros turns seconds into ticks: "60" becomes 600000000 ticks, one minute
		// after the epoch.
		long r = System.Int64.Parse(timestamp + "0000000");
		TimeSpan t = new TimeSpan(r);  
		DateTime dtResult = d1970.Add(t);    		
		return  dtResult;
	}
}
