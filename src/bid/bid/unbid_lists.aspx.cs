/*
 * Lists bid_lists rows whose bidstatus equals one fixed status text, with three summary counts
 * shown in labels. LIKE filters on project name, unbidcompany and unbidreason narrow the list, and
 * DataPager1 pages it. Bind reruns the query on every page change and search.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DNHelper;

namespace bid.bid
{
    public class unbid_lists : System.Web.UI.Page
    {
        protected Label lbl_total;
        protected Label lbl_thisyeartotal;
        protected Label lbl_thisyearunbid;
        protected TextBox txt_projname;
        protected TextBox txt_unbidcompany;
        protected TextBox txt_unbidreason;
        protected Button lb_search;
        protected ListView lv_lists;
        protected DataPager DataPager1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Three statements go in one batch, and each count lands in its own table in
                // order: all rows with the status, all rows whose biddate is in this year, and
                // this year's rows with the status.
                string sqlt = " select count(*) from bid_lists  where bidstatus='未中标' ;";
                // The year comes from the server clock.
                sqlt = sqlt + " select count(*) from bid_lists  where  year(biddate)=" + DateTime.Now.Year.ToString() + " ; ";
                sqlt = sqlt + " select count(*) from bid_lists  where  year(biddate)=" + DateTime.Now.Year.ToString() + " and bidstatus='未中标' ; ";

                var ds = DBHelper.Instance.ExeDataSet(sqlt);

                lbl_total.Text = ds.Tables[0].Rows[0][0].ToString();
                lbl_thisyeartotal.Text = ds.Tables[1].Rows[0][0].ToString();
                lbl_thisyearunbid.Text = ds.Tables[2].Rows[0][0].ToString();
                Bind();
            }

        }

        public void Bind()
        {
            string sql = " select id,  bidstatus, city, projcode,projname,budget, days, projtypes,stepname, unbidcompany,unbidreason, biddate from bid_lists  where bidstatus='未中标' ";

            // Each filter is added to the fixed status condition as a substring match with single
            // quotes doubled.
            if (txt_projname.Text != "")
            {
                sql += " and  projname  like '%" + txt_projname.Text.Replace("'", "''") + "%' ";
            }

            if (txt_unbidcompany.Text != "")
            {
                sql += " and  unbidcompany    like '%" + txt_unbidcompany.Text.Replace("'", "''") + "%' ";
            }

            if (txt_unbidreason.Text != "")
            {
                sql += " and unbidreason like '%" + txt_unbidreason.Text.Replace("'", "''") + "%' ";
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

        /// <summary>
        /// A search rebinds with the current textbox filters.
        /// </summary>
        protected void lb_search_Click(object sender, EventArgs e)
        {
            Bind();
        }

    }
}
