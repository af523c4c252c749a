/*
 * Adds, loads, edits and deletes milestone rows in plan_info for the project in pid, using the pid
 * and id members of this class. Every write matches on pid as well as id, so a row belonging to
 * another project is left unchanged. After each change, a startup script sends the parent window
 * back to sln_details_plan.aspx for that project.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Add_milestone : System.Web.UI.Page
    {
        protected void btn_add_Click(object sender, EventArgs e)
        {
            // An empty order box is set to "0" in the textbox itself, so 0 is stored instead of an
            // empty string.
            if (txt_orderid.Text == "") txt_orderid.Text = "0";

            // Every row added here has ismilestone fixed to 1 and color fixed to 'ggroupblack'.
            string sql = "insert into plan_info(pid,milestone, ismilestone,priority,orderid,mgrname,color) values ("
            + "@pid,@milestone,1,@priority,@orderid,@mgrname,'ggroupblack');";

            SqlParameter[] p = {
                new SqlParameter("@pid",pid),
                new SqlParameter("@milestone",txt_milestone.Text),
                new SqlParameter("@priority",ddl_priority.SelectedItem.Value),
                new SqlParameter("@orderid",txt_orderid.Text),
                new SqlParameter("@mgrname",txt_mgrname.Text)
                };

            DBHelper.Instance.ExeNonquery(sql, p);
            // The pid is URL-encoded and then JavaScript-escaped so it stays inside the quoted
            // href.
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(pid)) + "';</script>");

        }
        protected void btn_del_Click(object sender, EventArgs e)
        {

            // Both id and pid must match, so nothing is deleted when the id belongs to another
            // project.
            string sql = "delete from plan_info where id=@id and pid=@pid";
            SqlParameter[] p = {
                new SqlParameter("@id",id),
                new SqlParameter("@pid",pid)
                };
            DBHelper.Instance.ExeNonquery(sql, p);
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(pid)) + "';</script>");
        }

        public void Restore()
        {
            // int.Parse throws on a non-numeric id or pid before the query runs, and Rows[0]
            // throws when no row matches.
            string sql = " select * from plan_info where id=" + int.Parse(id) + " and pid=" + int.Parse(pid);
            DataRow row = DBHelper.Instance.ExeDataSet(sql).Tables[0].Rows[0];

            txt_milestone.Text = row["milestone"].ToString();
            txt_orderid.Text = row["orderid"].ToString();
            txt_mgrname.Text = row["mgrname"].ToString();


            // Setting SelectedValue to a priority that isn't in the list throws; the empty catch
            // keeps the current selection.
            try
            {
                ddl_priority.SelectedValue = row["priority"].ToString();
            }
            catch { }
        }
        protected void btn_edit_Click(object sender, EventArgs e)
        {
            // Same empty-order default as in btn_add_Click; an edit leaves ismilestone and color
            // as they are.
            if (txt_orderid.Text == "") txt_orderid.Text = "0";

            string sql = "update plan_info set milestone=@milestone"
                + ",priority=@priority"
                + ",orderid=@orderid,mgrname=@mgrname where id=@id and pid=@pid";

            SqlParameter[] p = {
                new SqlParameter("@milestone",txt_milestone.Text),
                new SqlParameter("@priority",ddl_priority.SelectedItem.Value),
                new SqlParameter("@orderid",txt_orderid.Text),
                new SqlParameter("@mgrname",txt_mgrname.Text),
                new SqlParameter("@id",id),
                new SqlParameter("@pid",pid)
                };

            DBHelper.Instance.ExeNonquery(sql, p);
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(pid)) + "';</script>");
        }
    }
}
