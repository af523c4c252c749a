/*
 * Turns date values, usually database fields passed as object, into display strings in several
 * formats, and gives weekday names and today's date. Empty text counts as no date, and some
 * formatters also treat year 1900 as no date, which matches the 1900-1-1 that ORMHelper stores for
 * blank date boxes.
 */
using System;
using System.Web;

public partial class DtHelper
{
    //格式化日期 2012-12-12格式
    public static string FormatDt(object dt)
    {
        // A null dt throws here, before the try; DBNull gives empty text and so "--", as does text
        // that fails to parse.
        if (dt.ToString() == "")
        {
            return "--";
        }
        else
        {
            try
            {
                DateTime date = DateTime.Parse(dt.ToString());

                // For example, 1900-01-01 gives "--" and 2012-12-12 gives "2012-12-12".
                if (date.Year == 1900) return "--";

                return date.ToString("yyyy-MM-dd");
            }
            catch
            {
                return "--";
            }
        }
    }

    /// <summary>
    /// Uses the same rules as FormatDt but keeps only month and day, so 2012-12-12 gives "12-12".
    /// </summary>
    public static string FormatDtMonthDay(object dt)
    {
        if (dt.ToString() == "")
        {
            return "--";
        }
        else
        {
            try
            {
                DateTime date = DateTime.Parse(dt.ToString());

                if (date.Year == 1900) return "--";

                return date.ToString("MM-dd");
            }
            catch
            {
                return "--";
            }
        }
    }

    //取得星期
    public static string Week(DateTime dt)
    {
        string[] weekdays = new string[] { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };

        // DayOfWeek counts from Sunday as 0, which matches the order of the array.
        return weekdays[Convert.ToInt32(dt.DayOfWeek)];
    }

    //取得日期
    public static string GetDay()
    {
        return DateTime.Now.ToString("yyyy-MM-dd");
    }

    //取得日期
    public static string GetDay(object dt)
    {

        string d = dt.ToString();

        // Tests the prefix of the raw text rather than the parsed year, so 1900 is caught only
        // when the text begins with the year; text that fails to parse makes DateTime.Parse throw,
        // unlike FormatDt.
        if ((d == "") || d.StartsWith("1900"))
        {
            return "";
        }
        else
            return DateTime.Parse(d).ToString("yyyy-MM-dd");
    }

    public static string GetShortDay(object dt)
    {
        string d = dt.ToString();

        if ((d == "") || d.StartsWith("1900"))
        {
            return "";
        }
        else
            return DateTime.Parse(d).ToString("MM-dd");
    }

    //取得日期
    public static string GetDayTime(object dt)
    {
        string d = dt.ToString();

        if ((d == "") || d.StartsWith("1900"))
            return "";
        else
            return DateTime.Parse(d).ToString("yyyy-MM-dd HH:mm");
    }

    //取得Time
    public static string GetTime(object dt)
    {
        string d = dt.ToString();

        if ((d == "") || d.StartsWith("1900"))
            return "";
        else
            return DateTime.Parse(d).ToString("HH:mm");
    }



    /// <summary>
    /// These three skip the 1900 test, so a 1900 date is shown as it is; empty input returns empty
    /// and text that fails to parse throws.
    /// </summary>
    public static string FormatDate(object dt)
    {
        string d = dt.ToString();

        if (d == "")
            return "";
        else
            return DateTime.Parse(d).ToString("yyyy-MM-dd HH:mm");
    }

    public static string FormatShortDt(object dt)
    {
        string d = dt.ToString();

        if (d == "")
            return "";
        else
            return DateTime.Parse(d).ToString("yyyy-MM-dd");
    }

    public static string FormatDateNoYear(object dt)
    { 
        string d = dt.ToString();

        if (d == "")
            return "";
        else
            return DateTime.Parse(d).ToString("MM-dd");
    }
 
}
