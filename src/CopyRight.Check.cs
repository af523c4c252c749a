/*
 * Runs a trial check from page init. Hosts that contain any of the listed domain strings or
 * "localhost" skip it. Otherwise, once the bin folder is more than 60 days old, an expiry alert is
 * shown and the page still goes on.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
/// <summary>
/// Summary description for CopyRight
/// </summary>

public partial class CopyRight
{
    public static void Check(System.Web.UI.Page page)
    {
        string domain = System.Web.HttpContext.Current.Request.Url.Host.ToLower();
        if (domain.Contains("zalvatro.org") || domain.Contains("zalvatro.cn") || domain.Contains("localhost"))
        {
            return;
        }
        DateTime f = Directory.GetCreationTime(System.Web.HttpContext.Current.Server.MapPath("../bin"));
        if (f.AddDays(60) < DateTime.Now)
        {
            Helper.Result(page, "试用版60天已经到期，如需继续使用，请访问官网, http://www.zalvatro.org ");
        }
    }

}
