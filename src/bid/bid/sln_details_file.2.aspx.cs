using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace bid.bid
{
    public partial class sln_details_file : System.Web.UI.Page
    {
        public string pid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["pid"] != null)
            {
                pid = Request.QueryString["pid"];
            }

            int projId;
            int.TryParse(pid, out projId);
            string strSql = "  select id, note, guid, username, filename,createdate from edoc_docs where projId=" + projId + " and isdelete=0 order by id desc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(strSql);
            rpt_files.DataSource = ds.Tables[0];
            rpt_files.DataBind();
          
        }
    }
}
