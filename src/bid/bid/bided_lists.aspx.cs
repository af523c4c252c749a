/*
 * Shows three counts from bid_lists and a paged list from v_sln filtered by project name, bid
 * company and project manager text boxes. The counts are read once on first load. The list is
 * rebuilt by Bind on first load, on each search click and on each page change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace bid.bid
{
    public partial class bided_lists : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The three statements run as one batch and return three result sets, read in
                // order as Tables[0], [1] and [2]. They count rows with bidstatus '已中标', all rows
                // whose biddate falls in the current year, and rows that meet both conditions.
                string sql = " select count(*) from bid_lists  where bidstatus='已中标' ;";
                sql += " select count(*) from bid_lists  where  year(biddate)=" + System.DateTime.Now.Year.ToString() + " ; ";
                sql += " select count(*) from bid_lists  where  year(biddate)=" + System.DateTime.Now.Year.ToString() + " and bidstatus='已中标'   ";
                DataSet ds = DBHelper.Instance.ExeDataSet(sql);
                lbl_total.Text = ds.Tables[0].Rows[0][0].ToString();
                lbl_thisyeartotal.Text = ds.Tables[1].Rows[0][0].ToString();
                lbl_thisyearbid.Text = ds.Tables[2].Rows[0][0].ToString();
                Bind();
            }
        }

        public void Bind()
        {
            string sql = " select id, projname,projmgr, realprice ,days, pcontactname,bidcompany,city,budget from v_sln where 1=1 ";

            // An empty box adds no condition, so with all three empty every row of v_sln is
            // listed, newest id first.
            if (txt_projname.Text != "")
            {
                // Doubling single quotes keeps a typed quote inside the literal, so O'Neil becomes
                // O''Neil; the % on both sides matches the text anywhere in the column.
                sql += " and  projname  like '%" + txt_projname.Text.Replace("'", "''") + "%' ";
            }

            if (txt_bidcompany.Text != "")
            {
                sql += " and  bidcompany    like '%" + txt_bidcompany.Text.Replace("'", "''") + "%' ";
            }

            if (txt_projmgr.Text != "")
            {
                sql += " and projmgr like '%" + txt_projmgr.Text.Replace("'", "''") + "%' ";
            }
            sql += " order by id desc ";

            lv_lists.DataSource = DBHelper.Instance.ExeDataSet(sql);
            lv_lists.DataBind();
        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager is moved before rebinding so the ListView shows the requested page; the
            // filters come from the text boxes' posted values.
            this.DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            this.Bind();
        }

        protected void lb_search_Click(object sender, EventArgs e)
        {
            this.Bind();
        }
    }
}
