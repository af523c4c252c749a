/*
 * Shows contracts in a paged ListView filtered by project name, and handles a delete call. t=del
 * removes the given ids and ends the response. Other requests bind the ListView on first load and
 * again after a search or a page change.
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
    public partial class contract_lists : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request["t"] == "del")
            {
                // Pieces of ids that do not parse as int are dropped before the delete.
                string ids = string.Join(",", (Request["ids"] ?? "").Split(',').Where(s => { int n; return int.TryParse(s, out n); }));
                DBHelper.Instance.ExeNonquery("delete from sln_contract where id in (" + ids + ");  "); 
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
            string sql = " select id,pid,projname,contract_name, contract_types,contract_code,contract_prop,sign_date,sign_dept,contract_money,paystatus from  sln_contract  where 1=1 ";
            if (txt_key.Text != "")
            {
                // Only projname is searched; single quotes in the input are doubled.
                sql += " and  projname   like '%" + txt_key.Text.Replace("'", "''") + "%' ";
            }
            sql += " order by id desc ";


            lv_lists.DataSource = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataBind();


        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager moves first without binding, then Bind re-runs the query.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        protected void lb_search_Click(object sender, EventArgs e)
        {
            Bind();

        }

        /// <summary>
        /// Rebinds the list with the current filters.
        /// </summary>
        protected void ddl_projtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
