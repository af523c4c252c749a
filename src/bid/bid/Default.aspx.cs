/*
 * Shows the bid home page only to logged-in users and sends everyone else to the login page.
 * Admins also see the admin area. On first load it adds three pending-item counts into a badge.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Default : System.Web.UI.Page
    {
        /// <summary>
        /// Current user's name and id; they are filled only for logged-in requests and stay "" and
        /// 0 otherwise.
        /// </summary>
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
            if (!this.Page.IsPostBack)
            {
                DataSet _ds = TipHelper.GetTip();

                // GetTip must return at least three tables whose first cell parses as an int. For
                // example, counts 2, 0 and 1 give a total of 3 and a red "(3)", while all zeros
                // give a plain "(0)".
                int signupCount = int.Parse(_ds.Tables[0].Rows[0][0].ToString());
                int openingCount = int.Parse(_ds.Tables[1].Rows[0][0].ToString());
                int passedCount = int.Parse(_ds.Tables[2].Rows[0][0].ToString());
                int total = signupCount + openingCount + passedCount;
                if (total > 0)
                {
                    lbl_count.Text = "(" + total.ToString() + ")";
                    lbl_count.ForeColor = Color.Red;
                }
                else
                {
                    lbl_count.Text = "(0)";
                }

            }
        }
    }
}
