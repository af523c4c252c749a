/*
 * Rebuilds the department table from scratch using the distinct non-empty Department values in
 * users_users. It then clears the department cache entries and shows a result message.
 */
namespace Dotnet.Admin {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class Users_Dept_Reset : AdmBase {
        protected void Page_Load(object sender, EventArgs e) {

        }

        protected void Button1_Click(object sender, EventArgs e) {
            // Truncate drops every existing row, including any order values set earlier. The
            // insert then refills only catname, in one batch.
            string sql = @"
            truncate table users_dept
            insert into users_dept(catname)
            select distinct Department from users_users where  Department!='' 
            ";
            DBHelper.Instance.ExeNonquery(sql);
            Cache.Remove("deptstring");
            Cache.Remove("dept");
            Helper.Result(this, "操作成功");
            
        }
    }
}
