/*
 * Manages the users_roles table. A delete link removes the roles whose ids are posted in the
 * hf_ids form field, and an add button inserts a role named in the text box. Both handlers
 * redirect to the same URL so the grid reloads. Every postback first drops the "role" cache entry
 * so cached role data is rebuilt after a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;

namespace Dotnet.Admin
{
    public partial class Users_Role : System.Web.UI.Page
    {
        private string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
            {
                // Page_Load runs before the click handlers, so the cache is already cleared when
                // the table changes.
                Cache.Remove("role");
            }
        }

        protected void lb_delete_Click(object sender, EventArgs e)
        {
            // Request[...] searches the form, query string and cookies; only integer ids survive
            // ToIdList.
            string ids = ToIdList(Request["hf_ids"]); 


            if (ids != "")
            {
                sql = " delete from users_roles where id in ("+ids+")";
                DBHelper.Instance.ExeNonquery(sql);
            }

            // Redirecting turns the postback into a GET, so refreshing the page does not repeat
            // the action.
            Response.Redirect(Request.Url.PathAndQuery);
        }
        protected void btn_add_Click(object sender, EventArgs e)
        {
            SqlParameter[] pmt = {
                                     new SqlParameter("@rolename",txt_catname.Text)
                                 };
            sql = " insert into users_roles (rolename) values(@rolename) ";
            // The role name is passed as a parameter rather than concatenated into the SQL.
            DBHelper.Instance.ExeNonquery(sql,pmt);

            Response.Redirect(Request.Url.PathAndQuery);
        }

        /// <summary>
        /// For example, "4,x,6" yields "4,6", and empty or null input gives "".
        /// </summary>
        private static string ToIdList(string ids)
        {
            List<string> parts = new List<string>();
            foreach (string s in (ids ?? "").Split(','))
            {
                int n;
                if (int.TryParse(s.Trim(), out n)) parts.Add(n.ToString());
            }
            return string.Join(",", parts);
        }
    }
}
