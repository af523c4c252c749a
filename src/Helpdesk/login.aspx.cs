/*
 * Login form that checks credentials either against Active Directory or against the local user
 * store, depending on Helper.IsUseAd. In both branches a positive local user id leads to a
 * redirect built by FormsAuthentication, and a failure shows a message on the same page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Helpdesk
{
    public class Login : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txt_username;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txt_pwd;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The previous session is abandoned before any check, so a failed attempt also ends
            // the old session.
            Session.Abandon();
            if (Helper.IsUseAd)
            {
                // AD only confirms the account and password; LoginAd then maps the account name to
                // a local user id.
                bool isExistUser = ADHelper.LoginByAccount(txt_username.Text, txt_pwd.Text);
                if (!isExistUser)
                {
                    Helper.Result(this, "登录失败");
                }
                else
                {

                    int uid = UsersHelper.LoginAd(txt_username.Text);
                    // GetRedirectUrl only computes the target, the ReturnUrl query value or the
                    // configured default page; the uid string and the persistence flag are its
                    // arguments.
                    Response.Redirect(FormsAuthentication.GetRedirectUrl(uid.ToString(), true));
                }


            }
            else
            {
                LoginForm();
            }


        }


        public void LoginForm()
        {
            int uid = UsersHelper.Login(txt_username.Text, txt_pwd.Text);

            // Any id above zero counts as success; zero or a negative id shows the error message.
            if (uid > 0)
            {

                Response.Redirect(FormsAuthentication.GetRedirectUrl(uid.ToString(), true));
            }
            else
            {
                
                Helper.Result(this, "用户名或者密码错误");
            }
        }
    }
}
