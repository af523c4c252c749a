namespace Dotnet.Admin {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class About_Intro : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {

        }
    }
}
