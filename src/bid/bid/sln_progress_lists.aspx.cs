/*
 * Lists project progress from v_sln in lv_lists, paged through DataPager1, with optional LIKE
 * filters on project name and real manager. Bind rebuilds and reruns the query for the first load,
 * every page change and every search. GetColor maps a progress percentage to a layui background
 * class for the markup.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public class sln_progress_lists : System.Web.UI.Page
    {
        protected TextBox txt_projname;
        protected TextBox txt_realmgr;
        protected Button lb_search;
        protected ListView lv_lists;
        protected DataPager DataPager1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                Bind();
            }
        }

        public void Bind()
        {
            string sql = "  select id, projname,realmgr,realprice,sstart,sdays,send, progress from v_sln where 1=1 ";

            // Substring match with single quotes doubled; empty boxes add no condition.
            if (txt_projname.Text != "")
            {
                sql += " and   projname    like '%" + txt_projname.Text.Replace("'", "''") + "%' ";
            }

            if (txt_realmgr.Text != "")
            {
                sql += " and   realmgr    like '%" + txt_realmgr.Text.Replace("'", "''") + "%' ";
            }


            sql += " order by id desc ";


            lv_lists.DataSource = DBHelper.Instance.ExeDataSet(sql);

            lv_lists.DataBind();
        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager position is set first, and the data is then bound again so the ListView
            // shows the requested page.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        protected void lb_search_Click(object sender, EventArgs e)
        {
            Bind();
        }


        /// <summary>
        /// A null or empty value counts as 0, and text that is not an integer, such as "45.5",
        /// makes int.Parse throw. Up to 30 gives red, 31 to 50 orange and 51 to 80 blue, while
        /// anything above 80 gets no class; for example 50 gives orange and a negative value red.
        /// </summary>
        public string GetColor(object per)
        {
            per=per?.ToString() ??"";

            if (string.IsNullOrEmpty(per.ToString()))
            {
                per = "0";
            }


            int percent =int.Parse( per?.ToString() ??"");


            if (percent <= 30)
                return "layui-bg-red";
            else if (percent <= 50)
                return "layui-bg-orange";
            else if (percent <= 80)
                return "layui-bg-blue";
            else
                return "";
        }
    }
}
