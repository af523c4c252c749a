/*
 * Shows one bid_lists record and its process log for the query-string id. When t is removelog, it
 * instead deletes one log row by id and ends the response.
 */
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
    public partial class bid_detail : System.Web.UI.Page
    {
        public string id = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            //删除日志
            if (Request["t"] == "removelog")
            {
                SqlParameter[] spm = { new SqlParameter("@id", Request["id"]) };
                DBHelper.Instance.ExeNonquery(" delete from bid_process_log where id=@id", spm);
                Response.End();
            }
            else
            {
                id = Request.QueryString["id"];
                Detail(id);
                Log(id);
            }
        }

        public void Detail(string id)
        {
            // Requires a numeric id: int.Parse throws on a null or non-numeric value, so Log never
            // runs for such a request.
            ORMHelper.Detail(this.pnl_rotate, int.Parse(id), "bid_lists", "id");
        }

        public void Log(string id)
        {
            // Loads every bid_process_log row whose bid column equals this id and binds them to
            // the repeater.
            DataSet ds = DBHelper.Instance.ExeDataSet("select * from bid_process_log where bid=" + id);
            rpt_log.DataSource = ds;
            rpt_log.DataBind();
        }
    }
}
