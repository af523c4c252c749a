/*
 * Sets one column of one bid_lists row from the request's id, value and t. It only acts for a
 * signed-in user whose id is above zero and when t is one of the four listed column names;
 * otherwise it returns with no output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid.ajax_sln
{
    public class bid_bzj_isbid : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string id = Request["id"];
            string value = Request["value"];
            string t = Request["t"];
            if (UserHelper.GetUserId <= 0 || Array.IndexOf(new[] { "is_bzj_give", "is_bzj_return", "isbid", "bidstatus" }, t) < 0) return;

            SqlParameter[] param = { new SqlParameter("@value", value), new SqlParameter("@id", id) };

            // The column name is bracketed with any ] doubled, while value and id go in as
            // parameters.
            DBHelper.Instance.ExeNonquery("update bid_lists set [" + (t ?? "").Replace("]", "]]") + "]=@value where id=@id", param);

     

        }
    }
}
