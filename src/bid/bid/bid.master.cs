/*
 * Master page that gives a navigation link the current_nav class when the running page lies under
 * that link's path.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace bid.bid
{
    public partial class bid : System.Web.UI.MasterPage
    {
        public string apppath = AppHelper.GetAppPath();

        public string GetCss(string url)
        {
            // With apppath "/app/" and url "list.aspx", this tests whether the request path starts
            // with "/app/bid/list.aspx", ignoring case.
            url = apppath + "bid/" + url;
            if (Request.CurrentExecutionFilePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
            {
                return "current_nav";
            }
            else
            {
                return "";
            }
        }
    }
}
