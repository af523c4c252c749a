using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class Add_milestone : System.Web.UI.Page
    {
        public string pid = "0";
        public string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            pid = Request.QueryString["pid"];
            id = Request.QueryString["id"];

            if (!this.Page.IsPostBack)
            {
                if (!String.IsNullOrEmpty(id))
                {
                    Restore();
                    btn_add.Visible = false;
                    btn_del.Visible = true;
                    btn_edit.Visible = true;
                }
                else
                {
                    btn_add.Visible = true;
                    btn_del.Visible = false;
                    btn_edit.Visible = false;
                }
            }
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            if (this.txt_orderid.Text == "") this.txt_orderid.Text = "0";
            string sql = "insert into plan_info(pid,milestone, ismilestone,priority,orderid,mgrname,color) values (@pid,@milestone,1,@priority,@orderid,@mgrname,'ggroupblack');";
            SqlParameter[] spm = {
                                     new SqlParameter("@pid", pid),
                                     new SqlParameter("@milestone", txt_milestone.Text),
                                     new SqlParameter("@priority", this.ddl_priority.SelectedItem.Value),
                                     new SqlParameter("@orderid", this.txt_orderid.Text),
                                     new SqlParameter("@mgrname", this.txt_mgrname.Text)
                                 };
            DBHelper.Instance.ExeNonquery(sql, spm);
            Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + this.pid + "';</script>");

        }



        protected void btn_del_Click(object sender, EventArgs e)
        {
            string sql = "delete from plan_info where id=@id and pid=@pid";
            SqlParameter[] spm = {
                                     new SqlParameter("@id", id),
                                     new SqlParameter("@pid", pid)
                                 };
            DBHelper.Instance.ExeNonquery(sql, spm);
            Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + this.pid + "';</script>");
        }

        public void Restore()
        {
            string sql = " select * from plan_info where id=" + id + " and pid=" + pid;
            DataRow dr = DBHelper.Instance.ExeDataSet(sql).Tables[0].Rows[0];
            txt_milestone.Text = dr["milestone"].ToString();
            txt_orderid.Text = dr["orderid"].ToString();
            txt_mgrname.Text = dr["mgrname"].ToString();

            try
            {
                ddl_priority.Items.FindByValue(dr["priority"].ToString()).Selected = true;
            }
            catch
            {
            }
        }



        protected void btn_edit_Click(object sender, EventArgs e)
        {

            if (this.txt_orderid.Text == "") this.txt_orderid.Text = "0";
            string sql = "update plan_info set milestone=@milestone,priority=@priority,orderid=@orderid,mgrname=@mgrname where id=@id and pid=@pid";
            SqlParameter[] spm = {
                                     new SqlParameter("@milestone", txt_milestone.Text),
                                     new SqlParameter("@priority", this.ddl_priority.SelectedItem.Value),
                                     new SqlParameter("@orderid", this.txt_orderid.Text),
                                     new SqlParameter("@mgrname", txt_mgrname.Text),
                                     new SqlParameter("@id", id),
                                     new SqlParameter("@pid", pid)
                                 };

            DBHelper.Instance.ExeNonquery(sql, spm);
            Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_plan.aspx?pid=" + this.pid + "';</script>");

        }
    }
}
