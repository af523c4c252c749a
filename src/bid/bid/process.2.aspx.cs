using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



namespace bid.bid
{
    public partial class process : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                DataView _dv = BidParam.GetBidParamByType("procstep");
                this.ddl_procstep.DataSource = _dv;
                this.ddl_procstep.DataTextField = "name";
                this.ddl_procstep.DataValueField = "name";
                this.ddl_procstep.DataBind();

                _dv = BidParam.GetBidParamByType("procresult");
                this.dd_result.DataSource = _dv;
                this.dd_result.DataTextField = "name";
                this.dd_result.DataValueField = "name";
                this.dd_result.DataBind();
            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            int userid = UserHelper.GetUserId;
            string username = UserHelper.GetUserName;

            string sql = @" insert into bid_process_log (bid,date,procstep,result,note, procusername, opname, opuid,opdate,per) 
    values (@bid,@date,@procstep,@result,@note,@procusername,@opname,@opuid,getdate(),@per);
       update bid_lists set per=@per where id=@bid
";

            SqlParameter[] sp = { new SqlParameter("@bid",int.Parse(Request.QueryString["id"]) ),
                                new SqlParameter("@date",this.txt_date.Text  ),
                                new SqlParameter("@procstep", this.ddl_procstep.SelectedItem.Text ),
                                new SqlParameter("@result", this.dd_result.SelectedItem.Text  ),                                
                                new SqlParameter("@note",this.txt_note.Text  ), 
                                new SqlParameter("@procusername",this.txt_name.Text  ),
                                new SqlParameter("@opname",username ),
                                new SqlParameter("@opuid",userid  ),
                              new SqlParameter("@per",this.ddl_per.SelectedItem.Value  ),
                                 };

            DBHelper.Instance.ExeNonquery(sql, sp);

            string js = @"<script language=javascript>  parent.layer.closeAll();</script>";
            this.Page.RegisterClientScriptBlock("close", js);



        }


    }
}
