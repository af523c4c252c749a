/*
 * Shows the schedule list from the v_sln view, filtered by project name and manager. As each row
 * is bound, its milestones are loaded into a nested repeater. Bind rebuilds the query from the
 * text boxes on every call, so search and paging both re-query with the current filters.
 */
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
    public partial class Sln_Plan : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
               Bind();
            
              
            }
        }


        public void  Bind()
        {
            string sql = "  "+
" \r\n"+
"SELECT v_sln.id\r\n"+
"      ,[projname]\r\n"+
"      ,[projmgrname]\r\n"+
"      ,[sstart]\r\n"+
"      ,[send]\r\n"+
"      ,[sdays]\r\n"+
"      ,[days]\r\n"+
"      ,[bidprice]\r\n"+
"      ,[remainprice]\r\n"+
"      ,[status]\r\n"+
"  "+
"  FROM  v_sln   \r\n"+
"\r\n"+
" "+
"\r\n"+
"where 1=1\r\n\r\n";
            // Typed text is matched by substring, with single quotes doubled so it stays inside
            // the SQL literal.
            if (txt_projname.Text!="")
            {
                sql += " and projname like '%"+txt_projname.Text.Replace("'", "''")+"%'";
            }
            if (txt_projmgrname.Text != "")
            {
                sql += " and projmgrname like '%" + txt_projmgrname.Text.Replace("'", "''") + "%'";
            }
            sql += "    order by v_sln.id desc " ;


           DataSet ds=DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataSource = ds;
            lv_lists.DataBind();
        }
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }
      
        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }

        /// <summary>
        /// Returns a row's milestones: the plan_info rows under that project id flagged
        /// ismilestone=1, in orderid order. Each comes with its earliest and latest dates from
        /// dbo.GetMileStoneDate as PlanStartDate and PlanEndDate.
        /// </summary>
        public System.Data.DataSet GetMileStone(object pid)
        {
            string strSql= " select id,milestone, dbo.GetMileStoneDate(id,'min') as PlanStartDate,  dbo.GetMileStoneDate(id,'max') as PlanEndDate from dbo.plan_info where pid="+pid+" and ismilestone=1  order by orderid asc";

            return DBHelper.Instance.ExeDataSet(strSql);

        }

        /// <summary>
        /// Runs once per bound row, so each data row costs one GetMileStone query. Other item types
        /// are skipped because only data items hold the rpt_milestone repeater and carry a
        /// DataRowView.
        /// </summary>
        protected void lv_lists_ItemDataBound(object sender, ListViewItemEventArgs e)
        {

            if (e.Item.ItemType == ListViewItemType.DataItem)
            {
                Repeater rpt = e.Item.FindControl("rpt_milestone") as Repeater;
                var dt = e.Item.DataItem as DataRowView;

             rpt.DataSource=GetMileStone(dt["id"]);
             rpt.DataBind();

            }
        }
    }
}
