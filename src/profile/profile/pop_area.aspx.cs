/*
 * Has no server-side logic: Page_Load is empty, so the page markup alone decides the output.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace profile.profile
{
    /// <summary>
    /// Pop_Area 的摘要说明
    /// </summary>
    public partial class Pop_Area : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
