/*
 * Imports person accounts from a directory path the admin types into txt_ad, and lets the admin
 * first test that path by looking up one account name. The import runs an LDAP search for all
 * person-category user objects. It then inserts each account whose sAMAccountName is not already a
 * username in users_users, leaving existing rows untouched, and counts failed rows instead of
 * stopping. Prop reads the first value of an attribute, or an empty string, and EscapeLdapValue
 * escapes filter characters in the typed account name before it goes into the test filter.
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
    public partial class Imports_AD_Users2 : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btn_imports_Click(object sender, EventArgs e)
        {
            SqlConnection conn = new SqlConnection(Helper.GetCon());
      
            SqlCommand sqlCmd = new SqlCommand();


      
            // The text box value is the directory path itself, the same one the test button
            // searches, so a passing test exercises this entry point.
            DirectoryEntry adEntry = new DirectoryEntry(txt_ad.Text);
            DirectorySearcher adSearcher = new DirectorySearcher(adEntry);

            // 过滤条件
            adSearcher.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=*)))";

            SearchResult result = null;
            // FindAll gathers every match up front, and its count bounds the loop below.
            SearchResultCollection resCol = adSearcher.FindAll();


            conn.Open();
            sqlCmd.Connection = conn;
            int count = resCol.Count;
            int failed = 0;
            for (int counter = 0; counter < count; counter++)
            {
   

           
                    result = resCol[counter];

                    
                    // This is insert-only: an account whose username already exists is skipped,
                    // and its stored fields are not refreshed.
                    sqlCmd.CommandText = @" 
                    if(not exists( select * from users_users where username=@username ))
                    begin
                    INSERT INTO users_users(username,displayname,email,Department,tel,mobile)
                        values(@username,@displayname,@email,@Department,@tel,@mobile) 
                    end 
                ";
                    try
                    {
                        // Clearing at the top of each pass, inside the try, means parameters left
                        // over from a failed row never carry into the next row.
                        sqlCmd.Parameters.Clear();
                        sqlCmd.Parameters.AddWithValue("@username", Prop(result, "sAMAccountname"));
                        sqlCmd.Parameters.AddWithValue("@displayname", Prop(result, "DisplayName"));
                        sqlCmd.Parameters.AddWithValue("@email", Prop(result, "mail"));
                        sqlCmd.Parameters.AddWithValue("@Department", Prop(result, "Department"));
                        sqlCmd.Parameters.AddWithValue("@tel", Prop(result, "telephonenumber"));
                        sqlCmd.Parameters.AddWithValue("@mobile", Prop(result, "mobile"));
                        sqlCmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        // Any exception from reading attributes or from the insert counts the row
                        // as failed and moves on to the next result.
                        failed++;
                    }
            }

            conn.Close();

     


            // With 3 failed rows, for example, the message becomes the completion text followed by
            // "3 个用户导入失败".
            Helper.Result(this, failed == 0 ? "操作完成" : "操作完成，" + failed + " 个用户导入失败");
     
          
          
        }

        /// <summary>
        /// Checks that the typed path and account name resolve to exactly one directory person
        /// before an import is attempted.
        /// </summary>
        protected void btn_test_Click1(object sender, EventArgs e)
        {

            // 设置任意一域控制器上。
            DirectoryEntry adEntry = new DirectoryEntry( txt_ad.Text );
            DirectorySearcher adSearcher = new DirectorySearcher(adEntry);

            // 过滤条件
            adSearcher.Filter =
            "(&(objectClass=user)(objectCategory=person)(|(samaccountname="+EscapeLdapValue(txt_username.Text)+")))";
             
            SearchResult result = null;
            // Errors from FindOne are swallowed and leave result null, so a bad path or bad
            // credentials reports the same failure as no match.
            try
            {
                result = adSearcher.FindOne();
            }
            catch
            {
            }
            if (result == null)
            {
                Helper.Result(this, "很遗憾，操作失败");
            }
            else
            {
                Helper.Result(this, "恭喜你测试成功，请单击导入数据");
            }
        }

        private static string Prop(SearchResult r, string name)
        {
            // Only the first value of a multi-valued attribute is used. A missing attribute gives
            // "" rather than null, so AddWithValue gets a string either way.
            return r.Properties.Contains(name) ? r.Properties[name][0].ToString() : "";
        }

        private static string EscapeLdapValue(string value)
        {
            if (value == null)
            {
                // A null name becomes "", producing the filter clause samaccountname= with no
                // value.
                return "";
            }
            // The backslash is replaced first so the backslashes added by later replacements are
            // not escaped again. For example, a*b becomes a\2ab, which LDAP reads as a literal
            // asterisk rather than a wildcard.
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }
}
}
