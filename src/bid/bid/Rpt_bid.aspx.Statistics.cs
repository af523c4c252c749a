/*
 * Shows bid statistics for a date range: bids won out of all bids, the win rate, and deposit
 * totals overall, given, returned and still outstanding. On first load the range runs from the
 * start of the current year to today; searching runs Bind again with the textbox values. All five
 * figures come from one batched query whose result sets are read by position.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public partial class Rpt_bid : System.Web.UI.Page
    {
        protected TextBox txt_dt1;
        protected TextBox txt_dt2;
        protected Button btn_search;
        protected Label lbl_rate2;
        protected Label lbl_total;
        protected Label lbl_bid;
        protected Label lbl_rate;
        protected Label lbl_totalmoney;
        protected Label lbl_givemoney;
        protected Label lbl_returnmoney;
        protected Label lbl_notreturnmoney;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                txt_dt1.Text = DateTime.Now.Year + "-01-01";
                txt_dt2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                Bind();
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        public void Bind()
        {
            //获取查询时间
            String dt1 = this.txt_dt1.Text;
            // The end date moves forward one day and is compared with <, so bids at any time on
            // the chosen end day are included.
            DateTime dt2Time = DateTime.Parse(this.txt_dt2.Text);
            dt2Time = dt2Time.AddDays(1);
            String dt2 = dt2Time.ToString();
            //sql参数
            System.Data.SqlClient.SqlParameter[] parameters = new System.Data.SqlClient.SqlParameter[] {
                new System.Data.SqlClient.SqlParameter("@dt1",dt1),
                new System.Data.SqlClient.SqlParameter("@dt2",dt2)
            };
            //sql语句
            String sql = "select COUNT(*) from bid_lists where isbid=1 and biddate>=@dt1 and biddate<@dt2 ; ";
            // The order of these statements fixes Tables[0] to Tables[4] read below: won count,
            // total count, total deposit, deposit given, deposit returned.
            sql += " select COUNT(*) from bid_lists  where biddate>=@dt1 and biddate<@dt2; ";
            sql += " select sum(bidbzjmoney) from bid_lists where   biddate>=@dt1 and biddate<@dt2 ; ";
            sql += " select sum(bidbzjmoney) from bid_lists where   is_bzj_give=1 and biddate>=@dt1 and biddate<@dt2 ; ";
            sql += " select sum(bidbzjmoney) from bid_lists where  is_bzj_return=1 and biddate>=@dt1 and biddate<@dt2 ;";
            //输出结果集
            System.Data.DataSet ds = DBHelper.Instance.ExeDataSet(sql, parameters);
            this.lbl_bid.Text = ds.Tables[0].Rows[0][0].ToString();
            this.lbl_total.Text = ds.Tables[1].Rows[0][0].ToString();
            // For example, 3 won out of 8 gives 100*3/8 = 37.5, shown as "37.50"; with "#.00", a
            // rate below 1 has no leading zero, so none won prints ".00".
            if (this.lbl_total.Text != "0")
            {
                this.lbl_rate2.Text = (100 * float.Parse(this.lbl_bid.Text) / float.Parse(this.lbl_total.Text)).ToString("#.00");
                this.lbl_rate.Text = this.lbl_rate2.Text + "%";
            }
            else
            {
                this.lbl_rate2.Text = "0";
                // With no bids in the range, the rate shows "--" instead of dividing by zero.
                this.lbl_rate.Text = "--";
            }
            this.lbl_totalmoney.Text = ds.Tables[2].Rows[0][0].ToString();
            this.lbl_givemoney.Text = ds.Tables[3].Rows[0][0].ToString();
            this.lbl_returnmoney.Text = ds.Tables[4].Rows[0][0].ToString();
            // SUM over no rows is NULL and shows as an empty label, so float.Parse throws and the
            // outstanding amount shows "--"; otherwise 1000 given minus 400 returned shows "600",
            // and an exact 0 prints empty under "#.##".
            try
            {
                this.lbl_notreturnmoney.Text = (float.Parse(this.lbl_givemoney.Text) - float.Parse(this.lbl_returnmoney.Text)).ToString("#.##");
            }
            catch
            {
                this.lbl_notreturnmoney.Text = "--";
            }
        }
        protected void btn_search_Click(object sender, EventArgs e)
        {
            this.Bind();
        }
    }
}
