using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public class Rpt_bid : System.Web.UI.Page
    {
        protected TextBox txt_dt1;
        protected TextBox txt_dt2;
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
            if (!this.IsPostBack)
            {
                txt_dt1.Text =  DateTime.Now.Year.ToString()+ "-01-01";
                txt_dt2.Text = DateTime.Now.ToString("yyyy-MM-dd");



                
                Bind();
            }
        }

        public void Bind()
        {
            string dt1 = txt_dt1.Text;
            string dt2 = txt_dt2.Text;


            DateTime dt = DateTime.Parse(txt_dt2.Text);

            dt = dt.AddDays(1);

            dt2 = dt.ToString();



            System.Data.SqlClient.SqlParameter[] param = { new System.Data.SqlClient.SqlParameter("@dt1",dt1), new System.Data.SqlClient.SqlParameter("@dt2", dt2) };

            string sql = "select COUNT(*) from bid_lists where  bidstatus='已中标' and biddate>=@dt1 and biddate<@dt2 ; ";
            sql = sql + " select COUNT(*) from bid_lists  where biddate>=@dt1 and biddate<@dt2; ";
            sql = sql + " select sum(bzjmoney) from bid_lists where   biddate>=@dt1 and biddate<@dt2 ; ";
            sql = sql + " select sum(bzjmoney) from bid_lists where   is_bzj_give=1 and biddate>=@dt1 and biddate<@dt2 ; ";
            sql = sql + " select sum(bzjmoney) from bid_lists where   is_bzj_return=1 and biddate>=@dt1 and biddate<@dt2 ;";

            var ds = DBHelper.Instance.ExeDataSet(sql,param);


            lbl_bid.Text = ds.Tables[0].Rows[0][0].ToString();
            lbl_total.Text = ds.Tables[1].Rows[0][0].ToString();

            if (lbl_total.Text !="0")
            {
                lbl_rate2.Text = (100 * float.Parse(lbl_bid.Text) / float.Parse(lbl_total.Text)).ToString("#");
                lbl_rate.Text =lbl_rate2.Text  + "%";
            }
            else
            {
                lbl_rate2.Text = "100";
                lbl_rate.Text = "--";
            }

            lbl_totalmoney.Text = ds.Tables[2].Rows[0][0].ToString();
            lbl_givemoney.Text = ds.Tables[3].Rows[0][0].ToString();
            lbl_returnmoney.Text = ds.Tables[4].Rows[0][0].ToString();

            try
            {
                lbl_notreturnmoney.Text = (float.Parse(lbl_givemoney.Text) - float.Parse(lbl_returnmoney.Text)).ToString("#.##");
            }
            catch
            { 
                lbl_notreturnmoney.Text="--"; 
            }
        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
