/*
 * Static helpers that read the current date and time, format it as strings and measure gaps
 * between dates. Dates kept as strings are parsed back with Convert.ToDateTime, which uses the
 * current culture, so they must be read under the same culture format they were written in.
 */
using UnityEngine;
using System;

public static class SystemTimeUtility {

	//Get Date
	public static int GetYear () {
		return DateTime.Now.Year;
	}
	public static int GetMonth () {
		return DateTime.Now.Month;
	}
	public static int GetDay () {
		return DateTime.Now.Day;
	}
	public static int GetHour () {
		return DateTime.Now.Hour;
	}
	public static int GetMinute () {
		return DateTime.Now.Minute;
	}
	public static int GetSecond () {
		return DateTime.Now.Second;
	}
	public static string GetDate () {
		return DateTime.Now.Date.ToString ();
	}
	public static string GetSortDate () {
		return DateTime.Now.ToShortDateString ();
	}
	public static string GetLocalTime () {
		return DateTime.Now.ToLocalTime ().ToString ();
	}
	/// <summary>
	/// Returns only the hours part of the span, not the total, so a gap of 1 day and 2 hours gives
	/// 2. The minute and second versions below work the same way.
	/// </summary>
	public static int GetHourDiffBetweenTwoDate (DateTime date1, DateTime date2) {
		TimeSpan span = date1 - date2;
		return span.Hours;
	}
	public static int GetMinuteDiffBetweenTwoDate (DateTime date1, DateTime date2) {
		TimeSpan span = date1 - date2;
		return span.Minutes; 
	}
	public static int GetSecondsDiffBetweenTwoDate (DateTime date1, DateTime date2) {
		TimeSpan span = date1 - date2;
		return span.Seconds; 
	}
	public static int GetTotalSecondsDiffBetweenTwoDate (string date1, string date2) {
		TimeSpan span = GetDateFromString (date1) - GetDateFromString (date2);
		// Adds every part of the span, days included, into total seconds. Example: 1 day 0:02:05
		// gives 86400 + 125 = 86525. The result is negative when date1 is the earlier date.
		return (span.Days * 86400) + (span.Hours * 3600) + (span.Minutes * 60) + (span.Seconds); // in second
	}
	public static DateTime GetDateFromString (string date) {
		return Convert.ToDateTime (date);
	}

	public static string ConvertSecToTime (float sec) {
		TimeSpan t = TimeSpan.FromSeconds( sec );
		// Formats a time as minutes:seconds.milliseconds with a trailing space, so 75.5 gives
		// "01:15.500 ". Whole hours are dropped because t.Minutes is only the minutes part.
		return string.Format( "{0:D2}:{1:D2}.{2:D3} ", t.Minutes, t.Seconds, t.Milliseconds);
	}

}
