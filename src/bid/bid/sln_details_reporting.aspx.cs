/*
 * Shows one bid plan's milestones and their tasks, and handles the lock, open/close and delete
 * links those rows emit. Each request loads all plan_info rows for the pid query value into a
 * shared DataSet. On first load, a mid, tid or tlock query value triggers a database change and
 * then a redirect back to the plain pid URL; otherwise the milestone repeater is bound.
 * GetTaskFromMid filters the same DataSet for each milestone, and rpt_Task_databind writes each
 * task row's action links, which come back to this page as those query values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
namespace bid.bid
{
    public class sln_details_reporting : System.Web.UI.Page
    {
        public string pid = "";       //投标计划ID
        /// <summary>
        /// Filled from plan_info on every request, postbacks included, so Bind and GetTaskFromMid
        /// can filter it without another query.
        /// </summary>
        private DataSet dataSource=null;
        protected Repeater rpt_Milestone;
        protected void Page_Load(object sender, EventArgs e)
        {
            pid = Request.QueryString["pid"];
            // int.Parse makes a missing or non-numeric pid throw before the query text is built.
            dataSource = DBHelper.Instance.ExeDataSet("select * from plan_info where pid=" + int.Parse(pid));
            if (!this.IsPostBack)
            {
                string sql = "select projname,sdays,projmgrname from v_sln where id=" + int.Parse(pid);
                DataRow baseInfo = DBHelper.Instance.ExeDataSet(sql).Tables[0].Rows[0];
                // Each action branch ends in Response.Redirect, which ends the response by
                // default, so at most one action runs and Bind is not reached after it.
                if (Request.QueryString["mid"] != null)
                {
                    DBHelper.Instance.ExeNonquery("delete from plan_info where id=" + int.Parse(Request.QueryString["mid"]));
                    // Redirecting to the bare pid URL reloads the list without the action value,
                    // so a browser refresh does not repeat the action.
                    Response.Redirect("sln_details_reporting.aspx?pid="+pid);
                }
                if (Request.QueryString["tid"] != null)
                {
                    var reValue = DBHelper.Instance.ExeScalar(" select isclose from plan_info where id=" + int.Parse(Request.QueryString["tid"]));
                    string isclose = reValue.ToString();
                    // A NULL isclose reads as an empty string and counts as open, so it becomes 1.
                    if (isclose == "0" || isclose == "")
                    {
                        isclose = "1";
                    }
                    else {
                        isclose = "0";
                    }
                    DBHelper.Instance.ExeScalar(" update plan_info set isclose=" + isclose + " where id=" + int.Parse(Request.QueryString["tid"]));
                    Response.Redirect("sln_details_reporting.aspx?pid=" + pid);
                }
                if (Request.QueryString["tlock"] != null)
                {
                    // The lock value comes from the links built below: 0 when the row is locked, 1
                    // when it is not.
                    string val = Request.QueryString["lock"];
                    DBHelper.Instance.ExeNonquery(" update plan_info  set islock=" + int.Parse(val) + " where id=" + int.Parse(Request.QueryString["tlock"]));
                    Response.Redirect("sln_details_reporting.aspx?pid=" + pid);
                    
                }
                this.Bind();
            }
        }

        public void Bind()
        {
            //绑定大节点（里程碑）
            DataView dataView = new DataView(dataSource.Tables[0]);
            // id breaks ties between milestones that share an orderid.
            dataView.Sort = " orderid asc, id asc";
            dataView.RowFilter = "ismilestone=1";
            this.rpt_Milestone.DataSource = dataView;
            this.rpt_Milestone.DataBind();
        }

        /// <summary>
        /// 从大节点中获取小节点
        /// </summary>
        public DataView GetTaskFromMid(object mid)
        {
            // Tasks come from the already loaded table, sorted like the milestones; mid is pasted
            // into the filter expression as given.
            DataView dataView = new DataView(dataSource.Tables[0]);
            dataView.Sort = " orderid asc, id asc";
            dataView.RowFilter = "mid=" + mid;
            return dataView;   
        }

        /// <summary>
        /// 数据库绑定
        /// </summary>
        public void rpt_Task_databind(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows carry no data item, so only data rows get links.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView rowView = e.Row.DataItem as DataRowView;
                GridViewRow gridRow = e.Row;

                Literal ltSignoff = gridRow.FindControl("ltSignoff") as Literal;
                Literal ltLock = gridRow.FindControl("ltLock") as Literal;
                // Each link asks for the opposite of the row's state: an islock of 1 produces
                // lock=0, and anything else produces lock=1.
                if (rowView["islock"].ToString() == "1")
                {
                    ltLock.Text = " <a onclick=\"return confirm('确定解锁吗？');\" href=\"sln_details_reporting.aspx?pid=" + rowView["pid"] + "&tlock=" + rowView["id"].ToString() + "&lock=0\" ><img src=images/lock.jpg  border=0 alt='unlock the milestones' ></a>";
                }
                else
                {
                    // TLock and TID still reach the tlock and tid branches, because QueryString
                    // lookups ignore case.
                    ltLock.Text = " <a onclick=\"return confirm('警告!确定锁定目标吗？');\" href=\"sln_details_reporting.aspx?pid=" + rowView["pid"] + "&TLock=" + rowView["id"].ToString() + "&lock=1\" ><img src=images/unlock.jpg  border=0 alt='lock the milestones' ></a>";
                }
                // An IsClose of 1 gives a reopen link; the tid branch in Page_Load flips the
                // stored value.
                if (rowView["IsClose"].ToString() == "1")
                    ltSignoff.Text = "<a onclick=\"return confirm('确定打开目标吗？');\" href=sln_details_reporting.aspx?pid=" + rowView["pid"] + "&tid=" + rowView["id"].ToString() + "><img src=images/open.gif  border=0  alt='目标已经关闭' /></a>";
                else
                    ltSignoff.Text = "<a onclick=\"return confirm('确定关闭目标吗？');\" href=sln_details_reporting.aspx?pid=" + rowView["pid"] + "&TID=" + rowView["id"].ToString() + "><img src=images/close.gif  border=0  alt='目标进行中' /></a>";
            }
        }
    }
}
