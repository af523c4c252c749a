using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dotnet.Admin
{
    public class Upload : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
