/*
 * Shows a project plan as milestones with nested detail rows. On first load BindMileStone binds
 * the milestone rows (ismilestone=1) to rpt_milestone. The markup calls GetDetail for each
 * milestone id to get its detail rows. uid and username are loaded on every request for the
 * markup, and both methods store their query in the shared sql field.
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

using DNHelper;


namespace bid.bid
{
    public class sln_details_plan : System.Web.UI.Page
    {
        protected Repeater rpt_milestone;

        protected void Page_Load(object sender, EventArgs e)
        {

            pid = Request.QueryString["pid"];

            uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;

            if (!this.Page.IsPostBack)
            {
                BindMileStone();

            }
        }





        public void BindMileStone()
        {
            // Rows with the same orderid are ordered by id so that the order stays stable.
            sql = " select  id , pid,milestone from plan_info where pid=@pid and ismilestone=1   order by orderid asc , id asc ";
            var ds = DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@pid", pid) });
            rpt_milestone.DataSource = ds;
            rpt_milestone.DataBind();
        }


        public System.Data.DataSet GetDetail(object mid)
        {
         
                // Detail rows belong to a milestone through mid and are ordered the same way as
                // the milestones.
                sql = "   select id, pid, islock, mid,milestone, planstartdate,planenddate,actualstartdate,actualenddate,per,mgrname from plan_info where ismilestone=0  and mid=" + mid?.ToString() + " order by orderid asc, id asc   ";

                return DBHelper.Instance.ExeDataSet(sql);
   
        }



        /// <summary>
        /// These are public so the .aspx markup can read them.
        /// </summary>
        public int uid = 0;
        public string username = "";
        public string sql = "";
        public string pid = "0";
    }
}
