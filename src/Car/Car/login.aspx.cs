/*
 * Handles sign-in. The button handler discards the current session, then checks the name and
 * password in one of two ways: against the directory through ADHelper when Helper.IsUseAd is set,
 * or through UsersHelper.Login otherwise. On success it redirects to the forms-authentication
 * return URL computed for the numeric user id. Every failure leaves the user on the page with a
 * message from Helper.Result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.DirectoryServices;

namespace Car.Car
{
    public partial class Login : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Abandoning first means values from an earlier session do not carry into later
            // requests of the signed-in user.
            Session.Abandon();
          


            if (Helper.IsUseAd)
            {
               bool result= ADHelper.LoginByAccount(txt_username.Text, txt_pwd.Text);
               if (!result)
               {
                   Helper.Result(this, "登录失败");
                   return;
               }
               //登录完取表单数据
               int uid = UsersHelper.LoginAd(txt_username.Text);

                 
                Response.Redirect(FormsAuthentication.GetRedirectUrl(uid.ToString(), true));
    

            }
            else
            {

                LoginForm();
            }
        }


        public void LoginForm()
        {
            
            int uid = UsersHelper.Login(txt_username.Text, txt_pwd.Text);
            // Any id of zero or below is treated as a failed login.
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
