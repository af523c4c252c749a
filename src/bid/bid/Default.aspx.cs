using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Default : System.Web.UI.Page
    {
        public string username = "";
        public int uid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.IsAuthenticated)
            {
                username = UserHelper.GetUserName;
                uid = UserHelper.GetUserId;

                if (RoleHelper.IsAdmin)
                {
                    ph_admin.Visible = true;
                }
            }
            else
            {
                Response.Redirect("../login.aspx");
            }
        }
    }
}
