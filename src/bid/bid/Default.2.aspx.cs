using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using EeekSoft.Web;
using System.Data.SqlClient;
namespace bid.bid
{
    public partial class Default : System.Web.UI.Page
    {
    }
}
