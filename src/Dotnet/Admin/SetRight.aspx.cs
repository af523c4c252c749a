/*
 * Edits role membership for one user (query id) or for a batch of users (query uids) through the
 * xMover control: available roles on the left, assigned roles on the right. On first load, the
 * single-user path leaves out of the left list the roles the user already has. It binds those
 * roles to the right list and also emits a startup script that adds them to the right list box on
 * the client. The batch path shows all roles and the reset button. Button1 either replaces one
 * user's roles through UsersHelper or adds the chosen roles to every listed user without removing
 * any. Reset deletes all roles of the listed users and assigns the chosen ones.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Dotnetcms.Controls;

   
namespace Dotnet.Admin
{
    public partial class Users_SetRight : AdmBase  
    { 
        private int uid = 0;
        private string uids = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                // int.Parse throws on a non-numeric id.
                uid = int.Parse(Request.QueryString["id"]);
            }
            if (!string.IsNullOrEmpty(Request.QueryString["uids"]))
            {
                // uids is reduced to a comma list of integers before it is spliced into SQL; for
                // example, "3, x,7" becomes "3,7".
                uids = ToIdList(Request.QueryString["uids"]);
            }
            if (!Page.IsPostBack)
            {
                DataTable dt = UsersHelper.GetAllRoles();
                ArrayList alroles = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    alroles.Add(dr["rolename"].ToString());
                }
                
                if (uid > 0)
                {
                    lbl_username.Text = UsersHelper.GetUserInfoById(uid).Rows[0]["displayname"].ToString();
                    // Reset applies only to batches, so it is hidden for a single user.
                    reset.Visible = false;
                    // The stored roles are separated by ';'. Empty entries, such as one left by a
                    // trailing separator, are skipped in the loop.
                    string[] userRoles = UsersHelper.GetUserRolesString(uid).Split(';');
                    string userLists = "<script>";
                    foreach (string str in userRoles)
                    {
                        if (str != "")
                        {
                        userLists += "AddListItem( document.getElementById('" + ctlRoles.ClientID + "_rightlstbox') ,'" + str + "', '" + str + "');";
                        // Removing each assigned role from alroles keeps it out of the left list.
                        alroles.Remove(str);
                        }
                    }
                    userLists += "</script>";
                    ctlRoles.LeftListDataSource = alroles;
                    ctlRoles.RightListDataSource = userRoles;
                    ctlRoles.DataBind();
                    this.Page.RegisterStartupScript("registerSelected", userLists);                          
                }
                if (uids != "")
                {
                  
                    ctlRoles.LeftListDataSource = alroles; 
                    ctlRoles.DataBind();
                    
                    // The confirmations state the difference: update keeps existing roles, while
                    // reset deletes all of them first.
                    Button1.Attributes.Add("onclick", "return confirm('更新角色会保留原有角色');");
                    reset.Attributes.Add("onclick", "return confirm('重置角色会删除原有所有的角色');");
                    reset.Visible = true;

                }
            }
        }

 
        protected void Button1_Click(object sender, EventArgs e)
        {
            ArrayList al = new ArrayList();
            foreach (ListItem r in ctlRoles.RightItems)
            {
                al.Add(r.Text);
              
            }

            string[] allroles = (string[])al.ToArray(typeof(string));

            if (uid > 0)
            {
                // The whole right-hand list is handed to UsersHelper for this single user.
                UsersHelper.UpdateUserRoles(uid, allroles);
                Helper.ResultRefresh(this, "操作成功");
              
            }
            else
            {
                if (uids != "")
                {
                    string sql = "";

                    string[] alluids = uids.Split(',');
                    foreach (string r  in allroles)
                    {


                        foreach (string ir in alluids)
                        {

                            // Each role-and-user pair gets an IF NOT EXISTS guarded insert, so
                            // existing memberships are kept and repeats are skipped. For example,
                            // 2 roles and 3 uids build 6 statements sent in one batch. Quotes in
                            // role names are doubled.
                            if (r != "" && ir != "")
                             sql += @" if(not exists(select * from users_usersinroles where uid="+ir+" and rolename='"+r.Replace("'", "''")+@"' ))
                                    begin
                                     insert into users_usersinroles(uid,rolename) values("+ir+",'"+r.Replace("'", "''")+@"' )
                                    end  ; ";
                        }
                    }
                    // When no role was chosen, nothing runs and no message is shown.
                    if (sql != "")
                    {
                        DBHelper.Instance.ExeNonquery(sql);
                        
                        Helper.ResultRefresh(this, "操作成功,您可以点击具体用户的角色来查看效果");

                    }
                }
            }


        }

        /// <summary>
        ///  重置前面角色
        /// </summary>
        protected void reset_Click(object sender, EventArgs e)
        {
            if (uids != "")
            {
                // The delete runs before the inserts and even when no roles are chosen, which
                // leaves those users with no roles at all.
                DBHelper.Instance.ExeNonquery(" delete from users_usersinroles where uid in ("+uids+") ");
                string sql = "";

                string[] alluids = uids.Split(',');
                foreach(ListItem li in ctlRoles.RightItems)
                {
                    if (li.Text != "")
                    {
                        foreach (string s in alluids)
                        {
                            sql +="  insert into users_usersinroles(uid,rolename) values("+s+",'"+li.Text.Replace("'", "''")+"' );   ";
                        }
                    }
                    
                }
                if (sql != "")
                {
                    DBHelper.Instance.ExeNonquery(sql);
                }
                Helper.ResultRefresh(this, "操作成功,您可以点击具体用户的角色来查看效果");
                
            }
        }

        /// <summary>
        /// Keeps only entries that parse as int and writes them back from the parsed value, so the
        /// result holds only digits, minus signs and commas. Null or empty input gives "".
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
