/*
 * Imports directory users into the users_users table when the import button is clicked.
 * ADHelper.SearchAdUsers supplies the user list, and each user is upserted by username over one
 * open SQL connection with a single reused command. The update branch refreshes every imported
 * field except mobile, which is written only when the row is first inserted.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.DirectoryServices;
namespace Dotnet.Admin
{
    public partial class Imports_AD_Users : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btn_imports_Click(object sender, EventArgs e)
        {

            // The search argument is empty, so the set of users returned is whatever ADHelper
            // yields for that input.
            var users = ADHelper.SearchAdUsers("");
            var connToDB = new SqlConnection(Helper.GetCon());

            SqlCommand Comm1 = new SqlCommand();
            Comm1.Connection = connToDB;
             
            // The 900-second timeout applies to each execution in the loop, not to the import as a
            // whole.
            Comm1.CommandTimeout = 900;
            connToDB.Open();
            foreach (var user in users)
            {

                // The same text is assigned on every pass. A username not yet in the table is
                // inserted; otherwise the existing row with that username is updated.
                Comm1.CommandText = @"

                if(not exists( select * from users_users where username=@username ))
                begin  
                   INSERT INTO users_users(username,city,office,tel,fax,email,title,department,company,displayname,mobile)
                   values(@username,@city,@office,@tel,@fax,@email,@title,@department,@company,@displayname,@mobile) 
                end
 
                else
                begin
                  update users_users set city=@city,office=@office,tel=@tel,fax=@fax,email=@email,title=@title,department=@department,company=@company,displayname=@displayname where username=@username
                end
  
               ";
                Comm1.Parameters.AddWithValue("@username", user.Username);
                Comm1.Parameters.AddWithValue("@city", user.City);
                Comm1.Parameters.AddWithValue("@office", user.Office);
                Comm1.Parameters.AddWithValue("@tel", user.Tel);
                Comm1.Parameters.AddWithValue("@fax", user.Fax);
                Comm1.Parameters.AddWithValue("@email", user.Email);
                Comm1.Parameters.AddWithValue("@title", user.Title);
                Comm1.Parameters.AddWithValue("@department", user.Department);
                Comm1.Parameters.AddWithValue("@company", user.Company);
                Comm1.Parameters.AddWithValue("@displayname", user.DisplayName);
                Comm1.Parameters.AddWithValue("@mobile", user.Mobile);
                Comm1.ExecuteNonQuery();

                // Clearing is required because the next user adds the same parameter names again,
                // and duplicate names would make the next execution fail.
                Comm1.Parameters.Clear();
            }
            connToDB.Close();

            // The message tells the admin to reopen the user management link to see the imported
            // users.
            Helper.Result(this, "操作成功，重新打开‘用户管理’链接可以看到效果");
          
        }
    }
}
