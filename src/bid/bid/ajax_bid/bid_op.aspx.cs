/*
 * Handles batch actions chosen by t: deleting one payment and then recomputing its project through
 * PayHelper.FixPay, deleting projects, and setting isbid, is_bzj_return or is_bzj_give on a list
 * of project ids. ToIdList turns the comma-separated id list into integers before it is put into
 * an IN clause.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid.ajax_bid
{
    public class bid_op : System.Web.UI.Page
    {
        /// <summary>
        /// Parses each comma-separated part as an int and rejoins them, so " 3, 5" becomes "3,5"; a
        /// null or empty list, an empty part as in "3,", or any non-number makes int.Parse throw
        /// and no SQL runs.
        /// </summary>
        private static string ToIdList(string ids)
        {
            string[] parts = (ids ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // This check reads only the query string; the other actions read any request
            // collection.
            if (Request.QueryString["t"] == "delpay")
            {
                string id = Request["id"];
                // pid must be read before the row is deleted, because FixPay needs it afterwards.
                string pid = DBHelper.Instance.ExeScalar("select pid from sln_pay where id=@id", new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@id", int.Parse(id)) }) + "";
                DBHelper.Instance.ExeNonquery(" delete from sln_pay where id=" + int.Parse(id));
                PayHelper.FixPay(pid);
            }

            if (Request["t"] == "del")
            {
                String ids = ToIdList(Server.UrlDecode(Request["id"]));

                string sql = " delete from bid_lists where  id in (" + ids + ") ";

                DBHelper.Instance.ExeNonquery(sql);

            }


            if (Request["t"] == "isbid")
            {

                // status is parsed as an int, so only a number is written into the SQL.
                String status = int.Parse(Request["status"]).ToString();
                String ids = ToIdList(Server.UrlDecode(Request["id"]));

                string sql = " update  bid_lists set isbid=" + status + " where  id in (" + ids + ") ";

                DBHelper.Instance.ExeNonquery(sql);

            }


            if (Request["t"] == "isbzjreturn")
            {

                String status = int.Parse(Request["status"]).ToString();
                String ids = ToIdList(Server.UrlDecode(Request["id"]));

                string sql = " update  bid_lists set is_bzj_return=" + status + " where  id in (" + ids + ") ";

                DBHelper.Instance.ExeNonquery(sql);

            }

            if (Request["t"] == "isbzjgive")
            {

                String status = int.Parse(Request["status"]).ToString();
                String ids = ToIdList(Server.UrlDecode(Request["id"]));

                string sql = " update  bid_lists set is_bzj_give=" + status + " where  id in (" + ids + ") ";

                DBHelper.Instance.ExeNonquery(sql);

            }

        }
    }
}
