using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace bid.bid.ajax_sln
{
    public partial class sln_status : System.Web.UI.Page
    {
    }
}
