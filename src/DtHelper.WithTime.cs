/*
 * Formats database date values for display. Empty text, text that will not parse, and any date in
 * year 1900 all become "--"; the code treats year 1900 as no date.
 */
using System;
using System.Web;

/// <summary>
/// Summary description for DtHelper
/// </summary>
public partial class DtHelper
{
    public static string FormatDtAndTime(object dt)
    {
        // DBNull.Value prints as "", so a database null takes this branch.
        if (dt.ToString() == "")
        {
            return "--";
        }
        try
        {
            // Parsing follows the server's current culture, and a value that parses is printed
            // with 24-hour time.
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
