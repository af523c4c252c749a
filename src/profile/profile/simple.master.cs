/*
 * Master page that sends any visitor without a positive user id to the login page one folder up
 * before the content renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace profile.profile
{
    public class simple : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder head;
        protected HtmlForm form1;
        protected ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The relative path is resolved against the requested page's URL, so it reaches the
            // login page only for pages one folder below it.
            if (UserHelper.GetUserId <=0 )
            {
                //登录判断
                Response.Redirect("../login.aspx");
            }
        }
    }
}
