/*
 * Rebuilds the users_dept table from the distinct non-empty Department values in users_users when
 * Button1 is clicked. It then drops both cached department entries so that later reads reload
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace Dotnet.Admin
{
    public class UserDeptReset : AdmBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button Button2;

        protected void Page_Load(object sender, EventArgs e)
        {
          
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Truncate runs first, so every existing department row and its orderid are lost. A
            // NULL Department fails the != test and is left out.
            string sql = @"
            truncate table users_dept
            insert into users_dept(catname)
            select distinct Department from users_users where  Department!='' 
            ";
            DBHelper.Instance.ExeNonquery(sql);

            // Both keys are removed because each may hold data built from the old users_dept rows.
            Cache.Remove("deptstring");
            Cache.Remove("dept");

            Helper.Result(this, "操作成功");
        }
      
    }
}
