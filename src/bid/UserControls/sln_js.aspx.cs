/*
 * Reads index and pid from the query string, JavaScript-string-encoded, into public fields the
 * page can write into script literals.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace bid.UserControls
{
    public partial class sln_js : Page
    {
        public string index = "0";
        public string pid = "";

        protected void Page_Load(object sender, EventArgs e)
        {

            index = HttpUtility.JavaScriptStringEncode(Request.QueryString["index"]);
            pid = HttpUtility.JavaScriptStringEncode(Request.QueryString["pid"]);
                
        }
    }
}
