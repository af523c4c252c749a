/*
 * Shows the user list with a department filter that UsersHelper.BindDept fills on first load. The
 * delete handler removes the users whose uids are posted in hf_ids, together with their role
 * links, in one SQL batch, then rebinds the list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;

using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Dotnet.Admin
{
    public partial class Users_Lists : AdmBase
    {
        public string _sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
              UsersHelper.BindDept(ddl_dept, true);
            }
        }
 
        protected void btn_del_Click(object sender, EventArgs e)
        {

            string ids = ToIdList(Request["hf_ids"]);
            // Nothing happens when no posted id parses as an integer.
            if (ids == "")
            {
                return;
            }
            
            string sql = "";
            // Both deletes use the same filtered uid list, so role links go together with their
            // users.
            sql = sql + " delete from users_users   where uid in (" + ids + ") ; ";
            sql = sql + " delete from users_usersinroles where uid in ("+ids+") ";
            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql);
                // Rebinding makes the deleted rows disappear in this same response.
                ListView1.DataBind();
                Helper.Result(this, "操作成功");
            }
        }
 

         

        protected void btnsearch_Click(object sender, EventArgs e)
        {
             
        }

        /// <summary>
        /// Only integer entries are kept, so "1,a,2" becomes "1,2".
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
