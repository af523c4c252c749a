/*
 * Moves a set of users, given as comma-separated uids in the query string, into the department
 * chosen from a drop-down that UsersHelper.BindDept fills on first load. The update handler writes
 * the selected value into every listed user's department with one SQL statement.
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

namespace Dotnet.Admin
{
    public partial class User_MoveDept : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                UsersHelper.BindDept(ddl_dept, false);
            }
        }

        protected void update_Click(object sender, EventArgs  e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["uids"]))
            {
                string ids = ToIdList(Request.QueryString["uids"]);
                // If no uid survives filtering, the handler returns without a message.
                if (ids == "")
                {
                    return;
                }

                string sql = "";

                // The department goes in as an N'' Unicode literal with its quotes doubled. The
                // uid list holds only digits and commas after ToIdList.
                sql = "  update users_users set    department=N'" + ddl_dept.SelectedItem.Value.Replace("'", "''") + "'   where uid in (" + ids + ");";

                DBHelper.Instance.ExeNonquery(sql);
                Helper.Result(this, "操作成功");
            }
        }

        /// <summary>
        /// Keeps only integer entries; for example, "5,,abc,9" yields "5,9".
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
