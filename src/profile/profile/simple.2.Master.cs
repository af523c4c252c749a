using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace profile.profile
{
    /// <summary>
    /// simple 的摘要说明
    /// </summary>
    public partial class simple : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder head;
        protected HtmlForm form1;
        protected ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (UserHelper.GetUserId <= 0)
            {
                //页面重定向到登陆页
                  Response.Redirect("../login.aspx");
            }

        }
    }
}
