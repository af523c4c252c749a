/*
 * Lists each bid project next to its newest process-log entry, optionally filtered by the per
 * value from ddl_per. The list is bound on the first request, on a page change and on a search
 * click.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DNHelper;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace bid.bid
{
    public partial class BidProcessLog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }
        public void Bind()
        {
            // The inner subquery takes the highest log id per bid, so each bid row joins at most
            // one log row, its latest; bids with no log keep null step, result and note.
            string sql = @"
 select 
 bid_lists.id,
bid_lists.isbid,
 bid_lists.projname,
 bid_lists.projmgrname,
 B.procstep,
 B.result,
 B.note,
 bid_lists.per
 
  from  bid_lists

left join (
 select * from bid_process_log
 inner join (select MAX(id) as mid from bid_process_log group by bid) A
 on bid_process_log.id=A.mid ) B
 ON bid_lists.id=B.bid
where 1=1";
            // The filter is added only for a plain number such as 50 or -1.5; any other value
            // lists all rows.
            if (ddl_per.SelectedItem.Value != "" && Regex.IsMatch(ddl_per.SelectedItem.Value, @"^-?\d+(\.\d+)?$"))
            {
                sql += " and bid_lists.per=" + ddl_per.SelectedItem.Value;
            }
            // In SQL Server nulls sort lowest, so in descending order bids without a log entry
            // come last.
            sql += " order by B.id desc ";
            DataSet ds =DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataSource = ds;
            lv_lists.DataBind();
        }
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            //bind or rebind your ListView here,if neccesary
            this.DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }
        protected void search_Click(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
