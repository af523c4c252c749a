/*
 * Admin page that maintains the users_dept table. It adds a department with an order value,
 * deletes the rows whose ids the client posts in hf_ids, and saves the order values edited in the
 * list in one batch. Every postback clears the deptstring cache entry and re-registers the client
 * script the list needs. Each handler rebinds lv_lists so the list shows the table after the
 * change.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using helpdesk;


namespace ServiceDesk.Admin
{
	public class UserDept : System.Web.UI.Page
	{
        protected System.Web.UI.UpdatePanel pnl1;
        protected System.Web.UI.WebControls.TextBox txt_catname;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txt_orderid;
        protected System.Web.UI.WebControls.Button btn_save;
        protected System.Web.UI.UpdatePanel pnl2;
        protected System.Web.UI.WebControls.Button btn_del;
        protected System.Web.UI.WebControls.LinkButton lb_update_order;
        protected System.Web.UI.WebControls.ListView lv_lists;
        protected System.Web.UI.WebControls.SqlDataSource sds;

		protected void Page_Load(object sender, EventArgs e)
		{
            if (this.Page.IsPostBack)
            {
                // Runs on every postback, even ones that change nothing, so the cached department
                // string is rebuilt on its next read.
                Cache.Remove("deptstring");

                // Registered through ScriptManager so the script also runs after partial postbacks
                // from the UpdatePanels, not only after full page loads.
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, typeof(Page) , "re_render"," chkAll(); reRender(); ", true);
            }
		}


        protected void btn_save_Click(object sender, EventArgs e)
        {                      
            string catname =txt_catname.Text;
            string orderid = txt_orderid.Text;

            // Both values are passed as the raw text typed in the boxes.
            SqlParameter[] parames = {
                new SqlParameter("@catname",catname),               
                new SqlParameter("@orderid",orderid)              
                };


             string sql = " insert into users_dept (catname,orderid) values(@catname,@orderid); ";
             DBHelper.Instance.ExeNonquery(sql, parames);


             // Only the name box is cleared. The order value stays in place for the next entry.
             txt_catname.Text = "";
             // Re-runs the list's data source so the new row appears.
             lv_lists.DataBind();


        }

        protected void btn_del_Click(object sender, EventArgs e)
        {
            // A comma-separated id list posted by the client.
            string ids = Request["hf_ids"];

            string safeIds = "";
            // Keeps only the parts that parse as integers. For example, "3, x,7" becomes "3,7", so
            // nothing but digits and commas reaches the SQL below.
            foreach (string part in (ids ?? "").Split(','))
            {
                int n;
                if (int.TryParse(part.Trim(), out n))
                    safeIds = safeIds + (safeIds == "" ? "" : ",") + n.ToString();
            }

            string sql = " delete from users_dept where id in (" + safeIds + ") ";
            DBHelper.Instance.ExeNonquery(sql);

            lv_lists.DataBind();
        }

        protected void lb_update_order_Click(object sender, EventArgs e)
        {

            string sql = "";

            string id = "";
            string orderby = "";

            // Header, separator and other non-data items are skipped.
            foreach (ListViewItem item in lv_lists.Items)
            {
                if (item.ItemType == ListViewItemType.DataItem)
                {
                    id = ((HiddenField)item.FindControl("hf_id")).Value;
                    orderby = ((TextBox)item.FindControl("txt_orderid")).Text;

                    int orderValue, idValue;
                    // A row is included only if both its order text and its id parse as integers.
                    // Order "2" with id "15" appends "update users_dept set orderid=2 where id=15;
                    // ".
                    if (int.TryParse(orderby, out orderValue) && int.TryParse(id, out idValue))
                        sql = sql + "  update users_dept set orderid=" + orderValue + " where id=" + idValue + "; ";
                }
            }

            // All updates run as one batch, and the batch and rebind are skipped when no row
            // qualified.
            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql);
                lv_lists.DataBind();
            }
        }

    }
}
