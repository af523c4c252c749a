using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace bid.bid
{
    public partial class OrderItem : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                string sql = "";
                if (Request.QueryString["t"] == "milestone")
                {
                    int pid;
                    int.TryParse(Request.QueryString["pid"], out pid);
                    sql = @" select id,milestone as name from plan_info where ismilestone=1 and pid=" + pid + "  order  by orderid asc, id asc ";
                }
                else
                {
                    int mid;
                    int.TryParse(Request.QueryString["mid"], out mid);
                    sql = @" select id,milestone as name from plan_info where ismilestone=0 and mid=" + mid + "  order  by orderid asc, id asc ";

                }

                rpt_item.DataSource = DBHelper.Instance.ExeDataSet(sql);
                rpt_item.DataBind();
            }
        }
    }
}
