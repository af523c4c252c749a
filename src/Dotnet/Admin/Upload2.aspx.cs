/*
 * Reads an orginFile value from the request and exposes it, with fixed flash width and height
 * values of 200, as public fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dotnet.Admin
{
    public partial class Upload2 : System.Web.UI.Page
    {
        public int flashwidth = 200;
        public int flashheight = 200;
        public string orginFile = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query string wins. The session value is used only when the query string has no
            // orginFile key, and a non-string session value gives null.
            orginFile = Request.QueryString["orginFile"] ?? Session["orginFile"] as string;
            
        }
    }
}
