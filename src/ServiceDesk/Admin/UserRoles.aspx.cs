/*
 * Admin page that maintains the users_roles table. It adds a role with a role type and deletes the
 * roles whose ids the client posts in hf_ids. Every postback clears the role cache entry and
 * re-registers the client script for the list. Both handlers rebind lv_lists afterwards.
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
    public class UserRoles : System.Web.UI.Page
	{
        protected System.Web.UI.UpdatePanel pnl1;
        protected System.Web.UI.WebControls.TextBox txt_catname;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txt_roletype;
        protected System.Web.UI.WebControls.Button btn_save;
        protected System.Web.UI.WebControls.Button btn_del;
        protected System.Web.UI.UpdatePanel pnl2;
        protected System.Web.UI.WebControls.ListView lv_lists;
        protected System.Web.UI.WebControls.SqlDataSource sds;

		protected void Page_Load(object sender, EventArgs e)
		{
            if (this.Page.IsPostBack)
            {
                // Cleared on every postback so the next read of the role cache entry reloads it
                // from the table.
                Cache.Remove("role");

                // Goes through ScriptManager so it also fires after partial postbacks from the
                // UpdatePanels.
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, typeof(Page) , "re_render"," chkAll(); reRender(); ", true);
            }
		}


        protected void btn_save_Click(object sender, EventArgs e)
        {                      
            string catname =txt_catname.Text;
            string roletype = txt_roletype.Text;

            SqlParameter[] parames = {
                new SqlParameter("@catname",catname),               
                new SqlParameter("@roletype",roletype)              
                };


             // The name box is stored in the rolename column and the type box in roletype.
             string sql = " insert into users_roles (rolename,roletype) values(@catname,@roletype); ";
             DBHelper.Instance.ExeNonquery(sql, parames);


             // Only the name box is cleared, so the same role type can be reused for the next
             // entry.
             txt_catname.Text = "";
             lv_lists.DataBind();


        }

        protected void btn_del_Click(object sender, EventArgs e)
        {
            string ids = Request["hf_ids"];

            string safeIds = "";
            // Keeps only integer parts of the posted list. For example, " 5,,9x,11" becomes
            // "5,11".
            foreach (string part in (ids ?? "").Split(','))
            {
                int n;
                if (int.TryParse(part.Trim(), out n))
                    safeIds = safeIds + (safeIds == "" ? "" : ",") + n.ToString();
            }

            string sql = " delete from users_roles where id in (" + safeIds + ") ";
            // The delete is skipped when no id survived. The list is still rebound.
            if (safeIds != "")
                DBHelper.Instance.ExeNonquery(sql);

            lv_lists.DataBind();
        }
    }
}
