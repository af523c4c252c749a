/*
 * Admin master page that provides head and body placeholders, a form and a ScriptManager. Its
 * Page_Load does nothing, so unlike the Admin master it makes no admin check.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
namespace ServiceDesk.Admin
{
    public class Basic : AdmMaster
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.ContentPlaceHolder body;

        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
    }
}
