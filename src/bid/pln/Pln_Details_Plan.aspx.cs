/*
 * Shows a plan's milestones for the "pid" query value, and through GetDetail the non-milestone
 * tasks under a given milestone id. pid falls back to "0" when it is not an integer, and
 * milestones are bound only on first load.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.pln
{
    public partial class pln_details_plan : System.Web.UI.Page
    {
        protected Repeater rpt_milestone;

        protected void Page_Load(object sender, EventArgs e)
        {

            pid = Request.QueryString["pid"];
            int pidValue;
            if (!int.TryParse(pid, out pidValue))
            {
                pid = "0";
            }
            uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;
        
            if (!Page.IsPostBack)
            {

                BindMileStone();
             
            }
        }



        public void BindMileStone()
        {
            // Milestones are ordered by orderid, with id breaking ties.
            sql = @" select  id , pid,milestone from plan_info where pid=" + pid+" and ismilestone=1   order by orderid asc , id asc ";
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            rpt_milestone.DataSource = ds;
            rpt_milestone.DataBind();

        
        }

        /// <summary>
        /// Returns the tasks whose mid equals the given value, in the same orderid-then-id order.
        /// The value is concatenated into the SQL as its text, and both methods overwrite the
        /// shared sql field.
        /// </summary>
        public DataSet GetDetail(object mid)
        {
            sql = @"   select id, pid, islock, mid,milestone, planstartdate,planenddate,actualstartdate,actualenddate,per,mgrname from plan_info where ismilestone=0  and mid="
                + mid + " order by orderid asc, id asc   ";

            return DBHelper.Instance.ExeDataSet(sql);

        
        
        }

        public int uid = 0;
        public string username = "";
        public string sql = "";
        public string pid = "0";
    }
}
