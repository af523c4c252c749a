using System;
using System.Web;

/// <summary>
/// Summary description for DtHelper
/// </summary>
public class DtHelper
{
    /// <summary>
    /// 格式化日期
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public static string FormatDt(object dt)
    {
        if (dt.ToString() == "")
        {
            return "--";
        }
        try
        {
            DateTime date = DateTime.Parse(dt.ToString());
            if (date.Year == 1900) return "--";
            return date.ToString("yyyy-MM-dd");
        }
        catch
        {
            return "--";
        }
    }

    public static string FormatDtAndTime(object dt)
    {
        if (dt.ToString() == "")
        {
            return "--";
        }
        try
        {
            DateTime date = DateTime.Parse(dt.ToString());
            if (date.Year == 1900) return "--";
            return date.ToString("yyyy-MM-dd HH:mm");
        }
        catch
        {
            return "--";
        }
    }
    

       

    /// <summary>
    /// //只显示月份和日期
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public static string FormatDt2(object dt)
    {

        if (dt.ToString() == "")
        {
            return "--";
        }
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
    /// <summary>
    /// 月，日，时分
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public static string FormatDtShort(object dt)
    {

        if (dt.ToString() == "")
        {
            return "--";
        }
        try
        {
            DateTime date = DateTime.Parse(dt.ToString());
            if (date.Year == 1900) return "--";
            return date.ToString("MM-dd HH:mm"); 


        }
        catch
        {
            return "--";
        }
    }
       

}
