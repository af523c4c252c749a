/*
 * Lists bid records in a paged ListView, with filters for id, keyword and status, and also handles
 * a delete call. t=del deletes the given ids and ends the response. Any other request binds the
 * list on first load, and the search button, status dropdown and pager each rebuild the query
 * through Bind.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace bid.bid
{
    public partial class bid_lists : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["t"] == "del")
            {
                // Only comma-separated pieces that parse as int are kept; for example, "3,x,5"
                // becomes "3,5".
                string ids = string.Join(",", (Request["ids"] ?? "").Split(',').Where(s => { int n; return int.TryParse(s, out n); }));
                DBHelper.Instance.ExeNonquery("delete from bid_lists where id in (" + ids + ");  "); 
                Response.End();
            }
            else
            {
                if (!Page.IsPostBack)
                {
                    Bind();
                }
            }

        }

        public void Bind()
        {
            // The "where 1=1" lets every filter below be appended with a leading "and".
            string sql = " select id,  bidstatus, city, projcode,projname,budget, bzjmoney,days,km, projtypes,stepname,bidplace,bidcompany, biddate from bid_lists  where 1=1 ";
            if (txt_id.Text != "")
            {
                // id is matched as text containing the input, so "12" also finds 112 and 120;
                // single quotes in the input are doubled.
                sql += " and  id  like '%" + txt_id.Text.Replace("'", "''") + "%' ";
            }
            if (txt_key.Text != "")
            {
                // isnull stops one null column from blanking the joined text, so the keyword can
                // match in any of the six columns.
                sql += " and  isnull(projname,'')+ isnull(projtypes,'')+ isnull(bidmethod,'') + isnull(city,'') +isnull(bidcompany,'')+isnull(pcontactname,'')    like '%" + txt_key.Text.Replace("'", "''") + "%' ";
            }
            if (ddl_projtype.SelectedItem.Value != "")
            {
                sql += " and bidstatus='" + ddl_projtype.SelectedItem.Value.Replace("'", "''") + "' ";
            }
            sql += " order by id desc ";


            lv_lists.DataSource = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataBind();


        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager moves to the new page without binding, then Bind re-runs the query with
            // the current filters.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        protected void lb_search_Click(object sender, EventArgs e)
        {
            Bind();

        }

        protected void ddl_projtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
