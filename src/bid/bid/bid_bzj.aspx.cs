/*
 * Lists bid_lists rows in a paged ListView filtered by three dropdowns, and also serves
 * single-cell updates. A request with t, value and id updates one column of one row and ends
 * without rendering. Bind rebuilds the whole query on first load, on each page change and on each
 * dropdown search.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Data.SqlClient;

namespace bid.bid
{
    public partial class bid_bzj : System.Web.UI.Page
    {
        public string _username = "";
        public string _uid = "0";
        public string sql = "";
        private NumberFormatInfo nfi = new CultureInfo("zh-CN", false).NumberFormat;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Request["t"]))
            {
                string t = Request["t"];
                // The column name goes into the SQL text inside brackets, so it is used only if it
                // has at most 15 letters, digits or underscores; otherwise Page_Load returns
                // early, updating and binding nothing.
                if (t.Length > 15 || !IsColumnName(t)) return;
                SqlParameter[] spm = {
                                         new SqlParameter("@value", Request["value"]),
                                         new SqlParameter("@id", Request["id"])
                                     };
                DBHelper.Instance.ExeNonquery("update bid_lists set [" + t + "]=@value where id=@id", spm);
                // Response.End stops the request here, so an update call never binds or renders
                // the list.
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                Bind();
            }
        }

        /// <summary>
        /// True only for a non-empty name of letters, digits and underscores; char.IsLetterOrDigit
        /// also accepts non-ASCII letters such as CJK characters.
        /// </summary>
        private static bool IsColumnName(string name)
        {
            foreach (char c in name)
            {
                if (!(char.IsLetterOrDigit(c) || c == '_')) return false;
            }
            return name.Length > 0;
        }

        public void Bind()
        {
            // The where 1=1 base lets each filter be appended with a leading "and", whichever
            // dropdowns are set.
            sql = @" select  id, bzjmoney, givenmoney, returnmoney, projname,budget,is_bzj_give,is_bzj_return,days,km,projtypes,biddate, bidstatus, stepname from bid_lists  where 1=1  ";

            // An empty dropdown value means no filter on that column.
            if (this.ddl_bzj.SelectedItem.Value != "")
            {
                sql += " and is_bzj_give='" + ddl_bzj.SelectedItem.Value + "' ";
            }

            if (this.ddl_isth.SelectedItem.Value != "")
            {
                sql += " and is_bzj_return='" + ddl_isth.SelectedItem.Value + "' ";
            }

            if (this.ddl_bidstatus.SelectedItem.Value != "")
            {
                sql += " and bidstatus='" + ddl_bidstatus.SelectedItem.Value + "' ";
            }

            sql += " order by id desc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            this.lv_lists.DataSource = ds;
            this.lv_lists.DataBind();
        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager is moved to the new start row before rebinding so the ListView shows that
            // page; Bind reruns the full query each time.
            this.DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            this.Bind();
        }

        protected void search(object sender, EventArgs e)
        {
            this.Bind();
            //重新绑定之后还是出现默认选择。
            ScriptManager.RegisterStartupScript((DropDownList)sender, typeof(DropDownList), "init", "InitClick();", true);

        }
    }
}
