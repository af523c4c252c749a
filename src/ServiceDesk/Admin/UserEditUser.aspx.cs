/*
 * Add, edit and delete page for a single user, opened with an id in the query string. An id of 0
 * or none puts the page in add mode. A positive id puts it in edit mode: the password field is
 * hidden, the username is read-only, and the fields are filled from UsersHelper.GetUserInfoById.
 * The add and update handlers pass the fields to UsersHelper and can email the user. On success, a
 * script reloads the parent page and closes its layer dialogs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using helpdesk;

namespace ServiceDesk.Admin
{
    public class UserEditUser : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox username;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.PlaceHolder pl_pwd;
        protected System.Web.UI.WebControls.TextBox password;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox image_small;
        protected System.Web.UI.WebControls.TextBox image_big;
        protected System.Web.UI.WebControls.TextBox email;
        protected System.Web.UI.WebControls.TextBox department;
        protected System.Web.UI.WebControls.TextBox displayname;
        protected System.Web.UI.WebControls.TextBox tel;
        protected System.Web.UI.WebControls.TextBox fax;
        protected System.Web.UI.WebControls.TextBox office;
        protected System.Web.UI.WebControls.TextBox title;
        protected System.Web.UI.WebControls.TextBox mobile;
        protected System.Web.UI.WebControls.TextBox staffcode;
        protected System.Web.UI.WebControls.DropDownList sex;
        protected System.Web.UI.HtmlControls.HtmlInputCheckBox cb_notice;
        protected System.Web.UI.WebControls.TextBox intro;
        protected System.Web.UI.WebControls.Button add;
        protected System.Web.UI.WebControls.Button update;
        protected System.Web.UI.WebControls.Button del;

        /// <summary>
        /// 0 means add mode. This is set on every request, postbacks included, so the click
        /// handlers see the same id as the first load.
        /// </summary>
        public int uid = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            if ((Request.QueryString["id"] != null))
            {
                // A non-numeric id makes int.Parse throw FormatException.
                uid = int.Parse(Request.QueryString["id"]);
            }

            // Fields are filled only on the first load, so values the user edits are not
            // overwritten by the database values on postback.
            if (!this.Page.IsPostBack)
            {//User admin

                if (uid <= 0)
                {
                    update.Visible = false;
                    del.Visible = false;
                    add.Visible = true;
                    username.ReadOnly = false;
                }
                else
                {//User  admin
                    // Hiding the password placeholder and its validator means an edit can be saved
                    // without entering a password.
                    pl_pwd.Visible = false;
                    RequiredFieldValidator1.Visible = false;
                    username.ReadOnly = true;

                    update.Visible = true;
                    del.Visible = true;
                    add.Visible = false;



                    DataTable uinfo = UsersHelper.GetUserInfoById(uid);

                    // With no matching row, the fields stay empty but the page stays in edit mode.
                    if (uinfo.Rows.Count > 0)
                    {
                        DataRow uinfocol = uinfo.Rows[0];
                        username.Text = uinfocol["username"].ToString();
                        email.Text = uinfocol["email"].ToString();
                        mobile.Text = uinfocol["mobile"].ToString();

                        department.Text = uinfocol["department"].ToString();
                        displayname.Text = uinfocol["displayname"].ToString();
                        tel.Text = uinfocol["tel"].ToString();
                        fax.Text = uinfocol["fax"].ToString();
                        office.Text = uinfocol["office"].ToString();
                        title.Text = uinfocol["title"].ToString();
                        staffcode.Text = uinfocol["staffcode"].ToString();
                        // The avtor column feeds the image_small box.
                        image_small.Text = uinfocol["avtor"].ToString();
                        intro.Text = uinfocol["intro"].ToString();
                       
                        // FindByValue returns null when no item has that value. The resulting
                        // exception is swallowed, leaving the dropdown's default selection.
                        try
                        {
                            sex.Items.FindByValue(uinfocol["sex"].ToString()).Selected = true;
                        }
                        catch
                        {

                        }

                        // Passes image_small to ResetImg twice, JavaScript-string-encoded so
                        // quotes in the path stay inside the literals.
                        this.Page.RegisterStartupScript("initimg", "<script>ResetImg('" + HttpUtility.JavaScriptStringEncode(image_small.Text)  + "','" + HttpUtility.JavaScriptStringEncode(image_small.Text) + "');</script>");
                    }




                } //User  admin

            }//User admin
        }




        protected void update_Click(object sender, EventArgs e)
        {
           
               // The argument order here differs from AddUser below, so new fields must be placed
               // by position in each call.
               UsersHelper.UpdateUser(uid, username.Text, password.Text, email.Text, department.Text, displayname.Text, tel.Text, fax.Text, office.Text, title.Text, staffcode.Text, image_small.Text, sex.SelectedItem.Value,intro.Text, mobile.Text ,"");
             
               if (cb_notice.Checked)
               {
                   // Mail goes out only when the notice box is checked and a password was entered.
                   if (password.Text != "")
                   {
                       string domain = Helper.GetFullUrl("");
                       Helper.Sendmail(email.Text, "您好，账户密码通知", "您的账户用户名为 " + username.Text + ", 密码为 " + password.Text + "  <br> <br> 系统地址为 <a href=" + domain + ">" + domain + "</a>");
                   }
               }

         

         

            // Reloads the parent page and closes its layer dialogs, which suggests this page runs
            // inside a dialog frame.
            this.Page.RegisterClientScriptBlock("close", "<script language=javascript>parent.location.href=parent.location.href; ;parent.layer.closeAll();</script>");
           
          


        }





        protected void add_Click(object sender, EventArgs e)
        {
          
               // AddUser's return value decides the outcome. A positive value is taken as the new
               // user's id.
               int newUid = UsersHelper.AddUser(username.Text, password.Text, displayname.Text, office.Text, fax.Text, tel.Text, email.Text, department.Text, image_small.Text, sex.SelectedItem.Value, title.Text, staffcode.Text, intro.Text, mobile.Text ,"");
               if (newUid > 0)
               {
                   if (cb_notice.Checked)
                   {
                       string domain = Helper.GetFullUrl("");
                       Helper.Sendmail(email.Text, "您好，账户建立通知", "您的账户已经建立，用户名为 " + username.Text + ", 初始密码为 " + password.Text + "  <br> <br> 系统地址为 <a href=" + domain + ">" + domain + "</a>");
                   }




                   this.Page.RegisterClientScriptBlock("close", "<script language=javascript>parent.location.href=parent.location.href; ;parent.layer.closeAll();</script>");

               }
               else
               {
                   // Any non-positive result is reported to the user as a username that already
                   // exists.
                   Helper.Result(this, "用户名存在");
               }

        }



        protected void del_Click(object sender, EventArgs e)
        {
            UsersHelper.DeleteUser(uid);

            // Redirecting without an id reopens the page in add mode.
            Response.Redirect("UserEditUser.aspx");
        }
    }
}
