/*
 * Logs a step in a bid's progress. On first load it fills the step and result dropdowns from
 * parameters and defaults the date to today and the name to the current user. Saving inserts a
 * bid_process_log row and copies the chosen per value onto the bid in one batch, then closes the
 * parent dialog. The bid id comes from the id query value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class process : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //阶段
                var dv = BidParam.GetBidParamByType("procstep");
                ddl_procstep.DataSource = dv;
                ddl_procstep.DataTextField = "name";
                ddl_procstep.DataValueField = "name";
                ddl_procstep.DataBind();
                dv = BidParam.GetBidParamByType("procresult");

                dd_result.DataSource = dv;
                dd_result.DataTextField = "name";
                dd_result.DataValueField = "name";
                dd_result.DataBind();


                txt_date.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                txt_name.Text = UserHelper.GetUserName;


            }
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            var uid = UserHelper.GetUserId;
            var username = UserHelper.GetUserName;

            // Both statements share the same parameters, so the log row and bid_lists.per always
            // get the same @per; opdate takes the database server's time.
            string sql = @" insert into bid_process_log 
           (bid,date,procstep,result,note, procusername, opname, opuid,opdate,per) 
    values (@bid,@date,@procstep,@result,@note,@procusername,@opname,@opuid,getdate(),@per);
       update bid_lists set per=@per where id=@bid
"; 
            // Step and result use the item text, which matches the value because both dropdowns
            // bind name as text and value. int.Parse throws if id is missing or not numeric.
            var ps = new SqlParameter[] {
                 new SqlParameter("@bid",int.Parse(Request.QueryString["id"])),
                new SqlParameter("@date",txt_date.Text),
                 new SqlParameter("@procstep",ddl_procstep.SelectedItem.Text),
                new SqlParameter("@result",dd_result.SelectedItem.Text),
                new SqlParameter("@note",txt_note.Text),
                  new SqlParameter("@procusername",txt_name.Text),
                 new SqlParameter("@opname",username),
                new SqlParameter("@opuid",uid),
                 new SqlParameter("@per",ddl_per.SelectedItem.Value),
            };

            DBHelper.Instance.ExeNonquery(sql, ps);
            // Closes every layer dialog in the parent window after the save.
            var script = "<script language=javascript>  parent.layer.closeAll();</script>";
            Page.RegisterClientScriptBlock("close", script);
        }
    }
}
