using DNHelper;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace bid.UserControls
{
    public partial class sln_js : System.Web.UI.Page
    {
    }
}
