/*
 * Works out one project's payment summary: contract price from v_sln, total paid from sln_pay, the
 * remainder, and the percent paid, all kept as public strings for the page markup.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace bid.bid
{
    public partial class sln_details_pay : System.Web.UI.Page
    {
        public string pid = "0";
        public string total = "";
        public string pay = "";
        public string remain = "";

        public string per = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["pid"] != null)
            {
                pid = Request.QueryString["pid"];
            }

            int projId;
            // A missing or non-numeric pid leaves projId at 0, and only that integer goes into the
            // SQL text.
            int.TryParse(pid, out projId);
            string strSql = "";

            strSql = " select bidprice from v_sln where id=" + projId + " ; select SUM(paymoney) from sln_pay where pid=" + projId;

            DataSet ds = DBHelper.Instance.ExeDataSet(strSql);

            // Rows[0] throws if v_sln has no row for the id; SUM gives NULL, read as "", when
            // there are no payments, so both empty values become 0 below.
            total = ds.Tables[0].Rows[0][0].ToString();
            pay = ds.Tables[1].Rows[0][0].ToString();


            if (total == "") total = "0";
            if (pay == "") pay = "0";

            remain = (decimal.Parse(total) - decimal.Parse(pay)).ToString();
            per = "0";
            if (decimal.Parse(total) == 0)
            {
                per = "0";
            }
            else
            {
                // The percent is truncated: 2500 paid of 10000 gives 25, and 3333 of 10000 gives
                // 33; a zero price gives 0 instead of dividing by zero.
                per = ((int)(100 * decimal.Parse(pay) / decimal.Parse(total))).ToString();
            }

       

        }

       
    }
}
