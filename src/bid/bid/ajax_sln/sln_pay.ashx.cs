/*
 * Writes one project's sln_pay records as plain text for the caller to split. Each record becomes
 * its HTML-encoded purpose, a br tag, the realmoney amount and a semicolon. When there are no rows
 * the response is empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Data.SqlClient;

namespace bid.bid.ajax_sln
{
    public class sln_pay_ashx : System.Web.UI.Page
    {      
        private NumberFormatInfo nfi = new CultureInfo("zh-CN", false).NumberFormat;        

        protected void Page_Load(object sender, EventArgs e)
        {
            string pid = Request["pid"];

            string sql = " select  paypurpose, realmoney as paymoney from sln_pay where pid=@pid";

            string back = "";

            var ds = DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@pid", pid) });
            foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
            {
                // For example, the purpose "Design" with amount 500 yields "Design<br>500;", and
                // records are concatenated in query order.
                back += HttpUtility.HtmlEncode(dr["paypurpose"]?.ToString()) + "<br>"  +dr["paymoney"].ToString() +";";
            }

            Response.Write(back);
        }

    }
}
