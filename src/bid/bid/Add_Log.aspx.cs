/*
 * On the first GET, pre-fills the log form with today's date as yyyy-MM-dd and the current user's
 * name; on postbacks the fields keep whatever the user entered.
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
    public partial class Add_Log : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                txt_date.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txt_name.Text = UserHelper.GetUserName;
            }
        }
    }
}
