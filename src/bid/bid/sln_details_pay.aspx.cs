using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;



namespace bid.bid
{
    public class sln_details_pay : System.Web.UI.Page
    {
        protected GridView gv_pay;
        protected SqlDataSource sds;

        protected void Page_Load(object sender, EventArgs e)
        {
            pid = Request.QueryString["pid"];
        }

        public string pid = "0";
    }
}
