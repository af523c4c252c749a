using System;
using System.Web;
using System.Web.UI;

namespace bid.bid
{
    public class sln_details_gantt : System.Web.UI.Page
    {
        public string pid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            int id;
            pid = int.TryParse(Request.QueryString["pid"], out id) ? id.ToString() : null;
        }
    }
}
