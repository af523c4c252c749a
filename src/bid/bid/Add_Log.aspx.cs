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

        protected void btn_save_Click(object sender, EventArgs e)
        {
            int _uid = UserHelper.GetUserId;
            string _username = UserHelper.GetUserName;
            string sql = @" insert into sln_logs (slnid,date,result,note, username, opname, opuid,opdate) 
    values (@slnid,@date,@result,@note,@username,@opname,@opuid,getdate());
       
";
            SqlParameter[] spm = {
                                     new SqlParameter("@slnid",int.Parse(Request.QueryString["pid"])),
                                     new SqlParameter("@date",txt_date.Text),
                                     new SqlParameter("@result", dd_result.SelectedItem.Text),
                                     new SqlParameter("@note", txt_note.Text),
                                     new SqlParameter("@username",txt_name.Text),
                                     new SqlParameter("@opname",_username),
                                     new SqlParameter("@opuid",_uid)
                                 };
            DBHelper.Instance.ExeNonquery(sql, spm);

            if (Request.QueryString["t"] == "pop")
            {
                string _closescript = "<script language=javascript>  parent.layer.closeAll();</script>";
                Page.RegisterClientScriptBlock("close", _closescript);
            }
            else
            {
                Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_log.aspx?pid=" + Request.QueryString["pid"] + "';</script>");
            }
        }
    }
}
