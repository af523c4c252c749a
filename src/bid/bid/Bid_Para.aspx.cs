/*
 * Shows the add panel whenever the query string has a non-empty types value, and lets the markup
 * mark the matching tab through IsHover.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Bid_Para : System.Web.UI.Page
    {
        public string currenttype = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            currenttype = Request.QueryString["types"] ?? "";
            if (currenttype != "")
            {
                pnl_add.Visible = true;
            }
        }

        /// <summary>
        /// Returns layui-this only for the tab whose type equals currenttype; on ?types=a only type
        /// "a" matches.
        /// </summary>
        public string IsHover(string type)
        {
            if (type == currenttype)
            {
                return "layui-this";
            }
            else return "";
        }
    }
}
