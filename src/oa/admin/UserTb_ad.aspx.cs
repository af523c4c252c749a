/*
 * Admin page that copies Active Directory users into the users_users table and rebuilds the
 * department list. Do reads each line of app_data/ad.xml, uses the second ';'-separated field as a
 * search value for ADHelper.SearchAdUsers, and inserts or updates every user returned. It then
 * optionally deletes local users that no search returned, and always refills users_dept.
 * adUsernames collects every AD user name seen during the request and is read by
 * DeleteUsersNotInAd, so the deletion only works after all lines have been processed. Do runs when
 * the query string has from=exe or when the button is clicked.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace oa.admin
{
    public class UserTb_ad : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Label lbl_result;

        /// <summary>
        /// A new page instance is created per request, so this list starts empty each time.
        /// </summary>
        ArrayList adUsernames = new ArrayList();
        protected void Page_Load(object sender, EventArgs e)
        {
            // from=exe triggers the sync on any request, including a plain GET, and then shows the
            // result message.
            if (Request.QueryString["from"] == "exe")
            {
                Do();
                lbl_result.Text = "操作成功";
            }
        }
        protected void tb_user_Click(object sender, EventArgs e)
        {
            Do();

        }





        public void Do()
        {
            // The file is read as plain text lines despite its .xml extension.
            string[]lines=System.IO.File.ReadAllLines(HttpContext.Current.Server.MapPath("~/app_data/ad.xml"));
            for(int i=0;i<lines.Length;i++)
            {
                string line = lines[i];
                // Only completely empty lines are skipped; any other line without a ';' has no
                // second field and throws at linearray[1].
                if(line!="")
                {
                    string[] linearray = line.Split(';');
                    if (linearray[1].Trim().ToLower() != "")
                    {
                        List<ADUserInfo> list = ADHelper.SearchAdUsers("", linearray[1].Trim().ToLower());

                        // A new connection is opened for each config line; the 900-second timeout
                        // applies to each single upsert.
                        SqlConnection conn = new SqlConnection(Helper.GetCon());
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandTimeout = 900;
                        conn.Open();
                        foreach (ADUserInfo item in list)
                        {
                            adUsernames.Add(item.Username);
                            // Upsert keyed on username: a new user gets all eleven fields, while
                            // an existing user is updated without touching mobile, so mobile is
                            // only ever written on insert.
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
                            cmd.Parameters.AddWithValue("@username", item.Username);
                            cmd.Parameters.AddWithValue("@city", item.City);
                            cmd.Parameters.AddWithValue("@office", item.Office);
                            cmd.Parameters.AddWithValue("@tel", item.Tel);
                            cmd.Parameters.AddWithValue("@fax", item.Fax);
                            cmd.Parameters.AddWithValue("@email", item.Email);
                            cmd.Parameters.AddWithValue("@title", item.Title);
                            cmd.Parameters.AddWithValue("@department", item.Department);
                            cmd.Parameters.AddWithValue("@company", item.Company);
                            cmd.Parameters.AddWithValue("@displayname", item.DisplayName);
                            cmd.Parameters.AddWithValue("@mobile", item.Mobile);
                            cmd.ExecuteNonQuery();
                            // Parameters are cleared so the next user can add the same parameter
                            // names again on the reused command.
                            cmd.Parameters.Clear();
                        }
                        conn.Close();
                    }
                }
            
            }




            // Deletion only happens when del=1 is also in the query string.
            if (Request.QueryString["del"] == "1")
            {
                DeleteUsersNotInAd(); 
            }
            ExeDept();

        }

        public void ExeDept()
        {
            // The table is emptied and refilled with each distinct non-empty department; NULL
            // departments are also left out because NULL != '' is not true. The two cache entries
            // are removed so cached department data is rebuilt.
            string strsql=@"
            truncate table users_dept
            insert into users_dept(catname)
            select distinct Department from users_users where  Department!='' 
            ";
            DBHelper.Instance.ExeNonquery(strsql);
            Cache.Remove("deptstring");
            Cache.Remove("dept");

        }

        public void DeleteUsersNotInAd()
        {
            DataSet ds = DBHelper.Instance.ExeDataSet(" select username from users_users ");

            ArrayList storedList = new ArrayList();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                storedList.Add(dr["username"].ToString());
            }

            string[] storedUsernames = (string[])storedList.ToArray(typeof(string));
            string[] foundUsernames = (string[])adUsernames.ToArray(typeof(string));

            // Except yields distinct stored names missing from AD, compared case-sensitively:
            // stored {a, b, c} with found {a, c} deletes b. If no AD user was found at all, every
            // stored user is deleted.
            IEnumerable<string> diff = storedUsernames.Except(foundUsernames);
            // The '-1' and '-2' entries keep the IN list valid when there is nothing to delete and
            // let each name be added with a leading comma.
            string strsql = " delete from users_users where username in ('-1'  ";
            foreach (var username in diff)
            {
                strsql += " ,'" + (username + "").Replace("'", "''") + "'";
            }
            strsql += ",  '-2' ) ";
            DBHelper.Instance.ExeNonquery(strsql);
        }
    }
}
