/*
 * Admin list of users, searchable and paged through SqlDataSource1 and DataPager1, with a label
 * showing the row total. A request with t=setisenable is handled as an AJAX call: it sets
 * users_users.isenable for one uid and ends the response before any page setup. A bulk delete
 * removes the users whose ids the client posts in hf_ids.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using helpdesk;
using System.Web.Profile;
using System.Web.Management;
using System.Data.SqlClient;

namespace ServiceDesk.Admin
{
    public class UserLists : System.Web.UI.Page
    {
        protected System.Web.UI.UpdatePanel pn1;
        protected System.Web.UI.WebControls.TextBox txt_id;
        protected System.Web.UI.WebControls.TextBox txt_username;
        protected System.Web.UI.WebControls.TextBox txt_email;
        protected System.Web.UI.WebControls.TextBox txt_tel;
        protected System.Web.UI.WebControls.DropDownList ddl_dept;
        protected System.Web.UI.WebControls.Button lb_search;
        protected System.Web.UI.WebControls.Label lbl_total;
        protected System.Web.UI.WebControls.Button btn_del;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.ListView lv_lists;
        protected System.Web.UI.WebControls.DataPager DataPager1;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked before the dropdown binding so the AJAX call returns nothing but an empty
            // body.
            if (Request["t"] == "setisenable")
            {
                // Both values are passed as the raw request strings.
                SqlParameter[] parames = {
                    new SqlParameter("@isenable", Request["isenable"]),
                    new SqlParameter("@uid", Request["uid"])
                    };
                DBHelper.Instance.ExeNonquery(" update users_users set isenable=@isenable where uid=@uid", parames);
                // Response.End stops page processing here, so no markup is rendered for this call.
                Response.End();
            }

            if (!this.Page.IsPostBack)
            {
                // Bound only on the first load. View state keeps the items across postbacks.
                UsersHelper.BindDept(ddl_dept, true);
            }

            if (this.Page.IsPostBack)
            {
                // Re-runs the list's client script after each postback, including partial
                // UpdatePanel postbacks.
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, typeof(Page), "re_render", " chkAll(); reRender(); fixPop();", true);
            }

        }

      


        protected void btn_del_Click(object sender, EventArgs e)
        {
            string ids = Request["hf_ids"];

            string safeIds = "";
            // Integer filter on the posted ids. For example, "12,abc, 40" becomes "12,40".
            foreach (string part in (ids ?? "").Split(','))
            {
                int n;
                if (int.TryParse(part.Trim(), out n))
                    safeIds = safeIds + (safeIds == "" ? "" : ",") + n.ToString();
            }
           
            string sql = " delete from users_users where uid in (" + safeIds + ") ";
            // The delete runs only when at least one id survived the filter. The list is rebound
            // either way.
            if (safeIds != "")
                DBHelper.Instance.ExeNonquery(sql);

            lv_lists.DataBind();
        }

        protected void SqlDataSource1_Selected(object sender, SqlDataSourceStatusEventArgs e)
        {

            // Shows e.AffectedRows, the count the data source reports when its select finishes.
            lbl_total.Text = e.AffectedRows.ToString();

        }
    }
}
