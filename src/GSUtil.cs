using UnityEngine;
using System;
using System.Globalization;

public class GSUtil
{
    public GSUtil ()
    {
    }

    /// <summary>
    /// Returns the week of the year in local time, with weeks starting on Tuesday and week 1
    /// holding January 1.
    /// </summary>
    public static int GetCurrentWeekOfYear()
	{
		DateTimeFormatInfo fo = DateTimeFormatInfo.CurrentInfo;
		Calendar cal = fo.Calendar;
		return cal.GetWeekOfYear(DateTime.UtcNow.ToLocalTime(), CalendarWeekRule.FirstDay, DayOfWeek.Tuesday );
	}
}
