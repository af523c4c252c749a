/*
 * Reads app_data/ad.xml as plain text lines, one semicolon-separated record per line, and uses
 * each record's second field as a search term for ADHelper.SearchAdUsers. Every user returned is
 * inserted into users_users, or updated there if the username already exists. Each non-blank
 * record gets its own connection, opened before its user loop and closed after it, and one
 * SqlCommand is reused for all users of that record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Web.Services;
using System.Data.SqlTypes;
using System.IO;
using System.DirectoryServices;

namespace helpdesk.Admin
{
    public class UserImportsFromAD : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button btn_import;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btn_imports_Click(object sender, EventArgs e)
        {
            // ReadAllLines treats the file as text lines despite its .xml extension.
            string[] arrRecords = System.IO.File.ReadAllLines(HttpContext.Current.Server.MapPath("~/app_data/ad.xml"));

            for (int ai = 0; ai < arrRecords.Length; ai++)
            {
                // With a record like "x;alice", fields[1] is "alice", which is trimmed below and
                // used as the search term.
                string[] fields = arrRecords[ai].Split(new char[] { ';' });

                bool isBlank = String.IsNullOrEmpty(arrRecords[ai]);
                // Empty lines are skipped. A line that holds only spaces is not empty and goes on
                // to the field test.
                if (!isBlank)
                {
                    // Records whose second field is blank or whitespace after trimming make no
                    // directory search and open no connection.
                    if (fields[1].Trim().ToLower() != "")
                    {
                        // The first argument is an empty string and the second is the trimmed
                        // search term. Every entry in the returned list is written below.
                        List<ADUserInfo> ADUsers = ADHelper.SearchAdUsers("", fields[1].Trim());

                        SqlConnection myConn = new SqlConnection(Helper.GetCon());
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = myConn;
                        // Allows each statement up to 900 seconds (15 minutes) before the command
                        // times out.
                        cmd.CommandTimeout = 900;
                        myConn.Open();

                        foreach (ADUserInfo user in ADUsers)
                        {

                            // Inserts when the username is new and otherwise updates the row. The
                            // update branch does not set mobile, so a mobile number is only
                            // written on first import.
                            cmd.CommandText = @"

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
                            cmd.Parameters.AddWithValue("@username", user.Username);
                            cmd.Parameters.AddWithValue("@city", user.City);
                            cmd.Parameters.AddWithValue("@office", user.Office);
                            cmd.Parameters.AddWithValue("@tel", user.Tel);
                            cmd.Parameters.AddWithValue("@fax", user.Fax);
                            cmd.Parameters.AddWithValue("@email", user.Email);
                            cmd.Parameters.AddWithValue("@title", user.Title);
                            cmd.Parameters.AddWithValue("@department", user.Department);
                            cmd.Parameters.AddWithValue("@company", user.Company);
                            cmd.Parameters.AddWithValue("@displayname", user.DisplayName);
                            cmd.Parameters.AddWithValue("@mobile", user.Mobile);
                            cmd.ExecuteNonQuery();
                            // Parameters are cleared because the same command runs once per user.
                            // Without this, the next round of AddWithValue calls would add
                            // duplicate parameter names.
                            cmd.Parameters.Clear();
                        }

                        // Closes the connection of this record only after all its users are
                        // written.
                        myConn.Close();
                    }
                }
            }

            // The result message is shown once, after every record has been processed.
            Helper.Result(this, "操作成功，重新打开‘用户管理’链接可以看到效果");

        }
    }
}
