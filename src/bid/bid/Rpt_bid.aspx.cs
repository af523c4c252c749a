using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public partial class Rpt_bid : System.Web.UI.Page
    {
    }
}
