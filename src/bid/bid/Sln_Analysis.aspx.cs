/*
 * Lists solution records from the v_sln view, with optional filters on project name and on a range
 * of remaining price, newest first. Bind rebuilds the query from the current inputs on first load,
 * on search and on every page change. The public formatters GetPer and GetPrice turn raw column
 * values into display text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;

namespace bid.bid
{
    /// <summary>
    /// Sln_Price 的摘要说明
    /// </summary>
    public partial class Sln_Price : System.Web.UI.Page
    {
        protected TextBox txt_projname;
        protected TextBox txt_remain1;
        protected TextBox txt_remain2;
        protected Button btn_Search;
        protected ListView lv_lists;
        protected DataPager DataPager1;

        /// <summary>
        /// The zh-CN number format that GetPrice uses for digit grouping and for the currency
        /// symbol it strips.
        /// </summary>
        private NumberFormatInfo nfi = new CultureInfo("zh-CN", false).NumberFormat;  // 格式化数字
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {

                Bind();

            }

        }


        public void Bind()
        {

            // The six empty-string columns, named for the first through sixth payments, make those
            // columns exist in the result with blank values.
            string sql =@" SELECT [id]
      ,[projname]
      ,[projmgrname]
      ,[bidprice]
      ,[remainprice],
      '' as 第一次付款,
      '' as 第二次付款,
      '' as 第三次付款,
      '' as 第四次付款,
      '' as 第五次付款,
     '' as 第六次付款
     
  FROM  [v_sln] where 1=1  ";


            if (txt_projname.Text != "")
            { 
              sql+=" and projname like '%"+txt_projname.Text.Replace("'", "''")+"%'";
            }

            double remain1;
            // Bounds are parsed with the invariant culture, so "1234.5" is accepted. Text that
            // fails to parse adds no condition rather than raising an error.
            if (txt_remain1.Text != "" && double.TryParse(txt_remain1.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out remain1))
            {
                sql += " and  remainprice>=" + remain1.ToString(CultureInfo.InvariantCulture) + "";
            }


            double remain2;
            if (txt_remain2.Text != "" && double.TryParse(txt_remain2.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out remain2))
            {
                sql += " and  remainprice<=" + remain2.ToString(CultureInfo.InvariantCulture) + "";
            }





            sql += " order by id desc ";
            
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);

            lv_lists.DataSource = ds;
            lv_lists.DataBind();

        }


        /// <summary>
        /// Returns the percent already paid; for example, total 200 and remain 50 give
        /// 100*(150/200) = 75. An empty or zero total and an empty remain both return "0", and
        /// remain of exactly "0" returns "100". Results above 100 are capped, but values below 0
        /// are not.
        /// </summary>
        public string GetPer(object total1, object remain1)
        {

            string total = total1.ToString();
            string remain = remain1.ToString();
            
            if (total == "" || double.Parse(total) == 0)
            {
                return "0";
            }

            if (remain == "")
            {
                return "0";
            }

            if (remain == "0")
            {
                return "100";
            }


            double per = 100*((double.Parse(total) - double.Parse(remain)) / double.Parse(total));

            if (per >= 100)
                per = 100;

            return per+"";
        
        
        }

        public string GetPrice(object price)
        {
            if (price.ToString() == "")
                price = "0";
            // Formats with the "c0" currency pattern (grouping, no decimals) and then removes the
            // symbol, so 1234567.8 becomes "1,234,568".
            return double.Parse(price.ToString()).ToString("c0", nfi).Replace(nfi.CurrencySymbol, "");
        }



        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager is updated before Bind because the data source is not kept between
            // requests.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();


        }

        protected void btn_Search_Click(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
