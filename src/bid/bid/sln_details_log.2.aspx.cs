using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public class sln_details_log : System.Web.UI.Page
    {
        public string pid="0";
        protected Repeater rpt_log;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["pid"]  != null)
            {
                pid = Request.QueryString["pid"] ;
            }
            try
            {
                int.Parse(pid);
            }
            catch {
                Response.End();
            }
            StringBuilder sb = new StringBuilder();
            sb.Append(" select * from sln_logs ");
            sb.Append(" where slnid=" + pid + " order by id desc ");
            rpt_log.DataSource = DBHelper.Instance.ExeDataSet(sb.ToString());
            rpt_log.DataBind();
        }
       
    }
}
