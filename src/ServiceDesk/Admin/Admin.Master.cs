using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
namespace ServiceDesk.Admin
{
    public class Admin : AdmMaster
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected System.Web.UI.WebControls.ContentPlaceHolder footer;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!R.IsAdmin)
            {
                Response.Redirect("../deny.aspx");
            }


            CopyRight.Check(this.Page);            
        }

        public string GetCss(string url)
        {
            // With apppath "/" and url "user", the prefix becomes "/admin/user". A current path of
            // "/admin/UserLists.aspx" then matches, because the comparison ignores case.
            url = apppath + "admin/" + url;
            if (this.Request.CurrentExecutionFilePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
            {
                return "layui-this";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Set in the field initializer, so it already holds the app path when Page_Load and GetCss
        /// run.
        /// </summary>
        public string apppath = helpdesk.AppHelper.GetAppPath();
    }
}
