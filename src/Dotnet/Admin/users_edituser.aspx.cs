/*
 * One page adds, edits and deletes a user. The query-string id sets `uid`: zero or missing shows
 * add mode, and a positive id loads that user into the form and shows update and delete. Role
 * flags are stored apart from the user record through SaveFlags, which each save path calls with
 * the right id.
 */
namespace Dotnet.Admin {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class Users_EditUser : AdmBase {
        public int uid = 0;
        protected void Page_Load(object sender, EventArgs e) {
            if (Request.QueryString["id"] != null) {
                // int.Parse throws on a non-numeric id. `uid` is read again on every request, so
                // the update and delete postbacks act on the same user.
                uid = int.Parse(Request.QueryString["id"]);
            }
            // The form is filled only on the first GET. On postbacks the controls keep the posted
            // values, which the handlers then save.
            if (!this.Page.IsPostBack) {
                
                if (uid <= 0) {
                    update.Visible = false;
                    del.Visible = false;
                    add.Visible = true;
                    username.ReadOnly = false;
                }
                else {
                    // In edit mode the password panel and its required validator are hidden, so an
                    // edit can be saved without typing a password.
                    pl_pwd.Visible = false;
                    RequiredFieldValidator1.Visible = false;
                    username.ReadOnly = true;
                    update.Visible = true;
                    del.Visible = true;
                    add.Visible = false;
                    DataTable dt = UsersHelper.GetUserInfoById(uid);
                    // If no row is found, the form stays blank while update and delete remain
                    // visible.
                    if (dt.Rows.Count > 0) {
                         DataRow dr =dt.Rows[0];
                         username.Text = dr["username"].ToString();
                         email.Text = dr["email"].ToString();
                         mobile.Text = dr["mobile"].ToString();
                         department.Text = dr["department"].ToString();
                         displayname.Text = dr["displayname"].ToString();
                         tel.Text = dr["tel"].ToString();
                         fax.Text = dr["fax"].ToString();
                         office.Text = dr["office"].ToString();
                         title.Text = dr["title"].ToString();
                         staffcode.Text = dr["staffcode"].ToString();
                         image_small.Text = dr["avtor"].ToString();
                         intro.Text = dr["intro"].ToString();

                         // The flags are stored as the strings "1" and "0". Any other value leaves
                         // a box unchecked.
                         issec.Checked = dr["issec"].ToString() == "1" ? true : false;
                         ismgr.Checked = dr["ismgr"].ToString() == "1" ? true : false;
                         isstaff.Checked = dr["isstaff"].ToString() == "1" ? true : false;
                         // FindByValue returns null when the stored sex value is not in the list.
                         // The resulting exception is swallowed and the list keeps its default
                         // item.
                         try
                         {
                             this.sex.Items.FindByValue(dr["sex"].ToString()).Selected = true;
                         }
                         catch { }
                         // Passes the avatar path to the client-side ResetImg twice, encoded for a
                         // JavaScript string literal.
                         this.Page.RegisterStartupScript("initimg", "<script>ResetImg('" + HttpUtility.JavaScriptStringEncode(image_small.Text) + "','" + HttpUtility.JavaScriptStringEncode(image_small.Text) + "');</script>");
                         
                    }
                }
             
            }
        }

        /// <summary>
        /// Flags are saved before the user update. The two branches make the same UpdateUser call
        /// and differ only in the message and in whether the page refreshes.
        /// </summary>
        protected void update_Click(object sender, EventArgs e) {
            SaveFlags(uid);
            if (Helper.IsUseAd) {
                UsersHelper.UpdateUser(uid, username.Text, password.Text, email.Text, department.Text, displayname.Text, tel.Text,
                fax.Text, office.Text, title.Text, staffcode.Text, image_small.Text, sex.SelectedItem.Value, intro.Text, mobile.Text, "");
                Helper.Result(this, "更新成功，但是在AD模式下，系统会再用户下次登陆时，重新从服务器上获取用户资料");
            }
            else
            {
                UsersHelper.UpdateUser(uid, username.Text, password.Text, email.Text, department.Text, displayname.Text, tel.Text,
           fax.Text, office.Text, title.Text, staffcode.Text, image_small.Text, sex.SelectedItem.Value, intro.Text, mobile.Text, "");
                Helper.ResultRefresh(this, "更新成功");
            }
        }

        protected void add_Click(object sender, EventArgs e) {
            // A positive return is taken as the new user id. Anything else is reported as a
            // duplicate username.
            int i = UsersHelper.AddUser(username.Text, password.Text, displayname.Text, office.Text,
                fax.Text, tel.Text, email.Text, department.Text,image_small.Text , sex.SelectedItem.Value, title.Text, staffcode.Text, intro.Text, mobile.Text,"");
            if (i > 0) {
                // Flags can be written only after the insert, because SaveFlags needs the new id.
                SaveFlags(i);
                Helper.ResultRefresh(this, "添加成功");
            }
            else {
                Helper.Result(this, "用户名存在");
            }
        }

        /// <summary>
        /// Parameterized update that writes the three checkbox states as "1" or "0" to the row with
        /// the given uid.
        /// </summary>
        private void SaveFlags(int id) {
            DBHelper.Instance.ExeNonquery(" update users_users set issec=@issec, ismgr=@ismgr, isstaff=@isstaff where uid=@uid", new SqlParameter[] {
                new SqlParameter("@issec", issec.Checked ? "1" : "0"), new SqlParameter("@ismgr", ismgr.Checked ? "1" : "0"),
                new SqlParameter("@isstaff", isstaff.Checked ? "1" : "0"), new SqlParameter("@uid", id) });
        }

        protected void del_Click(object sender, EventArgs e) {
            UsersHelper.DeleteUser(uid);
            // Redirecting without an id reopens the page in blank add mode.
            Response.Redirect("Users_EditUser.aspx");
        }
    }
}
