/*
 * Lets admins add, delete and reorder department rows in users_dept, and redirects back to the
 * same URL after each change. Every postback first drops the cached department entries, so reads
 * under those keys don't return values from before the change. The `sql` field is a scratch string
 * that each handler overwrites before using it.
 */
namespace Dotnet.Admin {
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class Users_Dept : AdmBase {
        string sql = "";

        protected void Page_Load(object sender, EventArgs e) {
            // Page_Load runs before the click handler, so the cache is already cleared when the
            // add, delete or reorder runs.
            if (Page.IsPostBack) {
                Cache.Remove("deptstring");
                Cache.Remove("dept");
            }
        }

        protected void btn_add_Click(object sender, EventArgs e) {
            sql = " insert into users_dept (catname,orderid) values(@catname,@orderid) ";
            using (SqlConnection conn = new SqlConnection(Helper.GetCon())) {
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@catname", txt_catname.Text);
                // int.Parse throws a FormatException on an empty or non-numeric order, so nothing
                // is inserted.
                cmd.Parameters.AddWithValue("@orderid", int.Parse(txt_orderid.Text));
                conn.Open();
                cmd.ExecuteNonQuery();
            }
           
            // Redirecting to the same path and query turns the postback into a GET, so a browser
            // refresh does not resubmit the insert.
            Response.Redirect(Request.Url.PathAndQuery);
        }

        protected void lb_delete_Click(object sender, EventArgs e) {
            string ids = Request["hf_ids"];
            List<string> idList = new List<string>();
            // Keeps only the parts that parse as integers. For example, "3, x,7" becomes "3,7" and
            // produces "where id in (3,7)". A null, empty or all-invalid value deletes nothing but
            // still redirects.
            foreach (string part in (ids ?? "").Split(',')) {
                int n;
                if (int.TryParse(part.Trim(), out n)) {
                    idList.Add(n.ToString());
                }
            }
            if (idList.Count > 0) {
                sql = " delete from users_dept where id in (" + string.Join(",", idList) + ")";
                DBHelper.Instance.ExeNonquery(sql);
            }
          
            Response.Redirect(Request.Url.PathAndQuery);
        }
        protected void lb_update_order_Click(object sender, EventArgs e) {
            sql = "";
            string id = "";
            string orderid = "";
            foreach (GridViewRow row in GridView1.Rows) {
                // Each id and order is parsed as an int and written back as a string, so the batch
                // holds only numbers. Rows (id 5, order 2) and (id 9, order 1) produce two update
                // statements in one batch. A bad value throws before anything runs.
                id = int.Parse((row.FindControl("hf_id") as HiddenField).Value).ToString();
                orderid = int.Parse((row.FindControl("txt_orderid") as TextBox).Text).ToString();
                sql += " update users_dept set orderid=" + orderid + " where id=" + id + "; ";
            }
            // With no grid rows the batch stays empty, nothing runs and the page is not
            // redirected.
            if (sql != "") {
                DBHelper.Instance.ExeNonquery(sql);
                Response.Redirect(Request.Url.PathAndQuery);
            }

        }
    }
}
