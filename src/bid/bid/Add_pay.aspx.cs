/*
 * Records a payment for the item named by the pid query value. The first load prefills today's
 * date and the stored bid price for that pid. The add button inserts a row into sln_pay, calls
 * PayHelper.FixPay with the same pid, and then points the parent frame at sln_details_pay.aspx for
 * that pid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
namespace bid.bid
{
    public partial class Add_pay : System.Web.UI.Page
    {
        /// <summary>
        /// Reassigned from the query string on every request, including the postback that runs
        /// btn_add_Click, so the insert uses whatever pid is in the page URL.
        /// </summary>
        public string pid = "0";


        protected void Page_Load(object sender, EventArgs e)
        {
            pid = Request.QueryString["pid"];
            if (!Page.IsPostBack)
            {
                paydate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // int.Parse throws if pid is missing or not numeric. Appending "" turns a null
                // result into an empty string, which the check below shows as 0.
                string price = DBHelper.Instance.ExeScalar("select bidprice from sln_lists where pid=" + int.Parse(pid)) + "";
                if (price == "")
                {
                    bidprice.Text = "0";
                }
                else
                {
                    bidprice.Text = price;
                }
            }

        }


        protected void btn_add_Click(object sender, EventArgs e)
        {
            string sql = @" insert into sln_pay (pid,paymoney,rate,paydate,reason,note) values (@pid,@paymoney,@rate,@paydate,@reason,@note)";

            // An empty amount is sent as "0" and an empty date as "1900-1-1". The rate is read
            // from the raw request rather than from a server control.
            SqlParameter[] p = {
                new SqlParameter("@pid",pid),
                new SqlParameter("@paymoney",(paymoney.Text=="")?"0":paymoney.Text),
                new SqlParameter("@rate",(Request["rate"]??"")),
                new SqlParameter("@paydate",(paydate.Text=="")?"1900-1-1":paydate.Text),
                new SqlParameter("@reason",reason.Text),
                new SqlParameter("@note",note.Text)

                };
            DBHelper.Instance.ExeNonquery(sql, p);

            PayHelper.FixPay(pid);



            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_pay.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(pid)) + "';</script>");
        }
    }
}
