/*
 * Lists projects from v_bid_sln_all with a project-name search and paging. The query adds five
 * empty columns for the first to fifth payments. GetPer and GetPrice turn values into display
 * strings.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace bid.bid
{
    public partial class pay_proj_lists : System.Web.UI.Page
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
            string sql = @" 
       SELECT [id]
      ,[projname] 
      ,realprice 
      ,bidstatus
      ,'' as 第一次付款
      ,'' as 第二次付款
      ,'' as 第三次付款
      ,'' as 第四次付款
      ,'' as 第五次付款 
      FROM  [v_bid_sln_all] where 1=1  ";
            if (txt_projname.Text != "")
            {
                sql += " and projname like '%" + txt_projname.Text.Replace("'", "''") + "%'";
            }

            sql += " order by id desc ";


            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            lv_lists.DataSource = ds;
            lv_lists.DataBind();
        }

        /// <summary>
        /// Returns an empty string whatever the inputs are.
        /// </summary>
        public string GetPer(Object total1, Object remain1)
        {
            return "";
        }

        public string GetPrice(Object price)
        {
            // null gives "", and anything else gives its ToString.
            return price?.ToString() ?? "";
        }

        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // Moves the pager, then re-runs Bind with the current name filter.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        protected void btn_Search_Click(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
