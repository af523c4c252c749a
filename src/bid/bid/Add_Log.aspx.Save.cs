/*
 * Saves a log entry into sln_logs for the item whose id is in the pid query string, recording the
 * current user as operator and the server time as opdate. It then either closes the hosting popup
 * layer or reloads the parent's log list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Add_Log : System.Web.UI.Page
    {
        protected void btn_save_Click(object sender, EventArgs e)
        {
            int uid = UserHelper.GetUserId;
            string uname = UserHelper.GetUserName;


            string sql = @" insert into sln_logs (slnid,date,result,note, username, opname, opuid,opdate) 
    values (@slnid,@date,@result,@note,@username,@opname,@opuid,getdate());
       
";
            // A missing or non-integer pid makes int.Parse throw before anything is written; the
            // result stored is the dropdown's display text, not its value.
            SqlParameter[] p = {
                new SqlParameter("@slnid",int.Parse(Request.QueryString["pid"])),
                   new SqlParameter("@date",txt_date.Text),
                  new SqlParameter("@result",dd_result.SelectedItem.Text),
                  new SqlParameter("@note",txt_note.Text),
                  new SqlParameter("@username",txt_name.Text),


                 new SqlParameter("@opname",uname),
                  new SqlParameter("@opuid",uid)

                };
            DBHelper.Instance.ExeNonquery(sql, p);

            // t=pop means the page runs inside a layer popup, so only the layer is closed;
            // otherwise the parent navigates to the log page for the same pid, URL-encoded and
            // then escaped for the JavaScript string.
            if (Request.QueryString["t"] == "pop")
            {
                string strClientScript = "<script language=javascript>  parent.layer.closeAll();</script>";
                this.Page.RegisterClientScriptBlock("close", strClientScript);
            }
            else
                this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_log.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["pid"])) + "';</script>");
        }
    }
}
