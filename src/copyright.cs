using System;
using System.Linq;
using System.Web;
using System.Web.UI;

public class CopyRight
{
    public static void Check(Page page)
    {
        string  host=HttpContext.Current.Request.Url.Host.ToLower();
        if (host.Contains("zalvatro.cn") || host.Contains("localhost"))
        {
  
        }
        else
        {
            if (System.IO.Directory.GetCreationTime(HttpContext.Current.Server.MapPath("../bin")).AddDays(60) < DateTime.Now)
            {
                Helper.Result(page,  "试用版60天已经到期，如需继续使用，请访问官网, http://www.zalvatro.org ");
            }
        }
    }
 
}
