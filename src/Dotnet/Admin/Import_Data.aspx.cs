/*
 * Imports users from an uploaded Excel sheet into users_users. Page_Load reads the types query
 * value. For "users" it sets the page title, puts the target table name in a hidden field and
 * builds a list of database-column and sheet-header pairs that BulkCopy uses as column mappings.
 * The upload handler saves the file under ../temp and, if the delete box is checked, empties the
 * user and role tables and recreates an admin account. It then upserts each sheet row by username
 * over one connection, choosing SQL that writes the password only when the row supplies one.
 * Afterwards, every user whose password is null gets a fixed default value.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;
namespace Dotnet.Admin
{
    public partial class Users_Import_Data : AdmBase
    {
        string title = "";
        string types = "";
        private string tablename = "";
        /// <summary>
        /// Each entry is {database column, Excel header}. BulkCopy maps index 1, the header, to
        /// index 0, the column.
        /// </summary>
        private List<string[]> list = new List<string[]>();
        protected void Page_Load(object sender, EventArgs e)
        {
            types = Request.QueryString["types"];
            // Only "users" is handled. A missing or other types value leaves the title and table
            // name empty and the list with no entries.
            switch (types)
            {
                case "users":
                    title = "导入用户数据";
                    tablename = "users_users";
                    list.Add(new string[] { "uid", "UID" });
                    list.Add(new string[] { "username", "用户名" });
                    list.Add(new string[] { "displayname", "显示名" });
                   list.Add(new string[] { "StaffCode", "员工号" });
                    list.Add(new string[] { "Tel", "电话" });
                    list.Add(new string[] { "fax", "传真" });
                    list.Add(new string[] { "email", "邮件" });
                    list.Add(new string[] { "Title", "职务" });
                    list.Add(new string[] { "Department", "部门" });
                    list.Add(new string[] { "mobile", "私人手机" });
                    list.Add(new string[] { "sex", "性别" });
                    list.Add(new string[] { "Company", "公司组织" });
                    list.Add(new string[] { "intro", "自我简介" });

                    break;

                     

            }
            hf_tablename.Value = tablename;
            lbl_title.Text = title;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            string sql = "";
            string fileName = "";
            if (FileUpload1.HasFile)
            {
                // The extension is lower-cased so that, for example, .XLSX passes the check.
                string ext = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).ToLower();
                if (ext != ".xls" && ext != ".xlsx")
                {
                    Helper.Result(this, "只能导入 Excel 文件");
                    return;
                }
                // The name is the current time down to the second plus the original extension, so
                // ExcelHelper still sees an .xls or .xlsx file.
                fileName = "../temp/" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ext;

                // CreateDirectory has no effect when the folder already exists, so it runs on
                // every upload.
                System.IO.Directory.CreateDirectory(Server.MapPath("../temp"));
                FileUpload1.SaveAs(Server.MapPath(fileName));
                if (cb_del.Checked == true)
                {
                    // users_usersinroles is truncated along with users_users because its uid
                    // values would no longer match any user.
                    DBHelper.Instance.ExeNonquery(" truncate table  users_usersinroles; truncate table users_users ");
                    // Recreates or updates admin with a fixed stored password value, then links
                    // its uid to administrators if that link is missing, so an administrator
                    // account survives the emptied tables.
                    sql = @"
                        declare @uid int 
                        declare @username nvarchar(50)  
                        set @username='admin' 

                        if(not exists(select * from users_users where username=@username))
                            begin 
                              insert into users_users(username,Password)values(@username,'CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C')
                            end
                        else
                            begin
                              update users_users set Password='CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C' where username=@username
                            end


                        select @uid=uid from users_users where username=@username

                        if(not exists(select * from users_usersinroles where  uid=@uid and rolename='administrators'))
                        begin
                          insert into users_usersinroles(uid,rolename)values(@uid,'administrators')
                        end
                    "; 
                   
                    DBHelper.Instance.ExeNonquery(sql);

                }
                // Columns are read by their header text, so the sheet must carry 用户名, 密码 and every
                // header used below, or the DataRow indexer throws.
                DataTable dtExcel = ExcelHelper.ExcelToTable(fileName);


                SqlConnection connToDB = new SqlConnection(Helper.GetCon());

                SqlCommand Comm1 = new SqlCommand();
                Comm1.Connection = connToDB;
                 
                Comm1.CommandTimeout = 900;
                connToDB.Open();
                string username = ""; string password = "";

                foreach (DataRow dr in dtExcel.Rows)
                {
                    username = dr["用户名"].ToString().Trim();
                    password = dr["密码"].ToString().Trim(); 
                    // Rows whose trimmed username is blank are skipped entirely.
                    if (username != "")
                    { 
                        // A supplied password is encrypted and written on both insert and update.
                        // A blank one selects SQL that leaves an existing user's password as it is
                        // and gives a new user a null password, which the reset after the loop
                        // then fills.
                        if (password != "")
                        {
                            // Adding @password before the shared parameters is fine because
                            // SqlClient binds by name, not position.
                            Comm1.Parameters.AddWithValue("@password", Helper.Encrypt(password));
                            Comm1.CommandText = @"

                if(not exists( select * from users_users where username=@username ))
                begin  
                   INSERT INTO users_users(username,displayname,staffcode,tel,fax,email,title,department,mobile, sex,company,intro,password)
                   values(@username,@displayname,@staffcode,@tel,@fax,@email,@title,@department,@mobile,@sex,@company,@intro,@password) 
                end
 
                else
                begin
                  update users_users set displayname=@displayname, password=@password, staffcode=@staffcode,tel=@tel,fax=@fax, email=@email,title=@title, department=@department,mobile=@mobile, sex=@sex, company=@company, intro=@intro where username=@username
                end
  
               ";
                        }
                        else
                        {
                            Comm1.CommandText = @"

                if(not exists( select * from users_users where username=@username ))
                begin  
                   INSERT INTO users_users(username,displayname,staffcode,tel,fax,email,title,department,mobile, sex,company,intro)
                   values(@username,@displayname,@staffcode,@tel,@fax,@email,@title,@department,@mobile,@sex,@company,@intro) 
                end
 
                else
                begin
                  update users_users set displayname=@displayname, staffcode=@staffcode,tel=@tel,fax=@fax, email=@email,title=@title, department=@department,mobile=@mobile, sex=@sex, company=@company, intro=@intro where username=@username
                end
  
               ";
                        }
                        // Cell values are passed as objects, so an empty DBNull cell is stored as
                        // NULL.
                        Comm1.Parameters.AddWithValue("@username", dr["用户名"]);
                        Comm1.Parameters.AddWithValue("@displayname", dr["显示名"]);
                        Comm1.Parameters.AddWithValue("@staffcode", dr["员工号"]);
                        Comm1.Parameters.AddWithValue("@tel", dr["电话"]);
                        Comm1.Parameters.AddWithValue("@fax", dr["传真"]);
                        Comm1.Parameters.AddWithValue("@email", dr["邮件"]);
                        Comm1.Parameters.AddWithValue("@title", dr["职务"]);
                        Comm1.Parameters.AddWithValue("@department", dr["部门"]);
                        Comm1.Parameters.AddWithValue("@mobile", dr["私人手机"]);
                        Comm1.Parameters.AddWithValue("@sex", dr["性别"]);
                        Comm1.Parameters.AddWithValue("@company", dr["公司组织"]);
                        Comm1.Parameters.AddWithValue("@intro", dr["自我简介"]);
                        Comm1.ExecuteNonQuery();

                        // Every row adds the same parameter names again, so the collection must be
                        // emptied before the next row.
                        Comm1.Parameters.Clear();
                    }
                } 
                // The connection is closed before the reset because DBHelper runs that statement
                // on its own.
                connToDB.Close();

                // 处理密码重置。如果原来的密码是空的，则重置成如下：
                sql = " update users_users set password='CE-0B-FD-15-05-9B-68-D6-76-88-88-4D-7A-3D-3E-8C' where password is null ";
                // This runs after all rows. It covers users created without a password in this
                // import and any older rows whose password was null.
                DBHelper.Instance.ExeNonquery(sql);
                // The message depends on whether the tables were emptied, since that path also
                // recreated admin.
                if (cb_del.Checked == true)
                {

                    Helper.Result(this, "导入清空了管理员管理员账户，系统将自动建立admin并重置其密码为123456");
                }
                else
                {

                    Helper.Result(this, "操作成功，如果新用户未设置密码，系统将统一重置为123456");
                }
            }
        }

        /// <summary>
        /// Bulk-loads dtData into strTableName. Each source column named by an Excel header in list
        /// is mapped to its database column. KeepIdentity keeps uid values from the source instead
        /// of letting the server generate them. The mappings come from list, so they exist only
        /// after Page_Load has filled it for types=users.
        /// </summary>
        public void BulkCopy(string strTableName, DataTable dtData)
        {
            string strConnection = Helper.GetCon("connectionString");
            DataTable table = new DataTable();
            SqlBulkCopy sqlbulkcopy = new SqlBulkCopy(strConnection, SqlBulkCopyOptions.KeepIdentity);
            try
            {
                //数据库中的目标数据表
                sqlbulkcopy.DestinationTableName = strTableName;
              
                // 源表和目标表结构可以不一致，字段顺序也可以不一致，通过以下映射保证字段能够正常导入。
 
                for (int i = 0; i < list.Count; i++)
                {
                    // Source column first, destination second; for example, the sheet column 用户名
                    // is loaded into username.
                    sqlbulkcopy.ColumnMappings.Add(list[i][1], list[i][0]);
                }
                //写入数据
                sqlbulkcopy.WriteToServer(dtData);
         
                sqlbulkcopy.Close();
            }
            finally
            {
                // Dispose runs in finally so the bulk-copy connection is released even when
                // WriteToServer throws.
                if (sqlbulkcopy != null)
                {
                    ((IDisposable)sqlbulkcopy).Dispose();
                }
            }
        }
 
    }


 
}
