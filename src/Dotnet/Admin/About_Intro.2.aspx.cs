namespace Dotnet.Admin {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class About_Intro : System.Web.UI.Page {
    }
}
