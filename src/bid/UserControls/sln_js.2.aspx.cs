using DNHelper;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace bid.UserControls
{
    public partial class sln_js : System.Web.UI.Page
    {
        public string index = "0";
        public string pid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            index = Request.QueryString["index"];
            pid = Request.QueryString["pid"];
        }
    }
}
