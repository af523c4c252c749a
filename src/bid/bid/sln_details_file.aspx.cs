/*
 * Binds one project's edoc_docs rows with isdelete=0 to rpt_files, newest id first. The pid query
 * value goes in as a parameter and defaults to "0" when absent.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.Web.Script.Serialization;

namespace bid.bid
{
    public partial class sln_details_file : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["pid"] != null)
            {
                pid = Request.QueryString["pid"];
            }
            string sql = "  select id, note, murl, guid, username, filename,createdate from edoc_docs where projId=@pid and isdelete=0 order by id desc ";
            var ds = DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@pid", pid) });
            rpt_files.DataSource = ds.Tables[0];
            rpt_files.DataBind();

        }

        public string pid = "0";
    }
}
