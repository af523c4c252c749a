/*
 * Shows or deletes a project's log entries. With t=removelog it deletes one sln_logs row by id and
 * ends the response. Otherwise it binds the logs with slnid equal to pid, newest first, to
 * rpt_log.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class sln_details_log : System.Web.UI.Page
    {
        protected Repeater rpt_log;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request["t"] == "removelog")
            {
                DBHelper.Instance.ExeNonquery(" delete from sln_logs where id=@id", new SqlParameter[] { new SqlParameter("@id", Request["id"]) });
                Response.End();
            }
            else 
            {
                if (Request.QueryString["pid"] != null)
                {
                    pid = Request.QueryString["pid"];
                }

                try
                {
                    // The parse only checks the value: a pid that is not an integer ends the
                    // response, so only integer text reaches the concatenated query.
                    int.Parse(pid);
                }
                catch
                {
                    Response.End();
                }



                rpt_log.DataSource = DBHelper.Instance.ExeDataSet(" select * from sln_logs  where slnid=" + pid + " order by id desc ");
                rpt_log.DataBind();
            }

        
        
        
        }

        public string pid = "0";
    }
}
