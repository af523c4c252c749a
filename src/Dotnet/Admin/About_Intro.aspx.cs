/*
 * Defines an admin page whose Page_Load handler is empty, so the page adds no server-side
 * behaviour beyond the normal Page lifecycle.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Dotnet.Admin
{
    public partial class About_Intro : System.Web.UI.Page
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        #endregion
    }
}
