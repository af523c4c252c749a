/*
 * On first load, sends anonymous visitors to the login page, shows the user's name with a logout
 * link, shows the admin menu to the administrators role, and shows a red pending-audit count from
 * TipHelper when it isn't zero. The current uid is kept in a public field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EeekSoft.Web;
using System.Data.SqlClient;
namespace bid.bid
{
    public partial class bid : System.Web.UI.MasterPage
    {
        public int uid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            uid = UserHelper.GetUserId;
            CopyRight.Check(this.Page);

            if (!this.Page.IsPostBack)
            {
                // Redirect ends the response, so anonymous users never reach the tip lookup below.
                if (uid <= 0)
                    this.Response.Redirect("../login.aspx");

                else
                {

                    // The display name comes from cookie or database text, so it is HTML-encoded
                    // before being written into the markup.
                    lbluser.Text = " <li><a href='#' onclick=\"openprofile()\"  class='u'>" + HttpUtility.HtmlEncode(UserHelper.GetUserName) + "</a> </li> <li> <a  class='u' href='../logout.aspx'>退出</a> </li> ";

                    if (UserHelper.IsInRole("administrators"))
                    {
                        ph_admin.Visible = true;
                    }
                    else
                    {
                        ph_admin.Visible = false;
                    }
                }

                DataSet _ds = TipHelper.GetCount(uid);
                string auditCount = _ds.Tables[0].Rows[0][0].ToString();

                // The count is compared as text, so only an exact "0" hides the label.
                if (auditCount != "0")
                {
                    lbl_auditcount.Text = "<font color=red>(" + auditCount + ")</font>";
                    lbl_auditcount.Visible = true;
                }
                else
                {
                    lbl_auditcount.Visible = false;
                }
            }

        }
    }
}
