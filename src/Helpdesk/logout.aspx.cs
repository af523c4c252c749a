/*
 * Logout page that clears the cached "module" entry and the user's session, calls
 * UsersHelper.Logout, and always redirects to default.aspx.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

namespace Helpdesk
{
    public partial class Logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Cache is application-wide, so this removes the "module" entry for every user,
                // not only the one logging out.
                Cache.Remove("module");
                Session["uid"] = null;
                Session["name"] = null;
                Session.Clear();

                Session.Abandon();
                UsersHelper.Logout();
            }
            catch (Exception)
            {
            }
            Response.Redirect("default.aspx");
        }
    }
}
