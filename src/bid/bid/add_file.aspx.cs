/*
 * Declares two public strings, both defaulting to "0", for the page markup to read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using bid;
using Newtonsoft.Json;

namespace bid.bid
{
    public partial class add_file : System.Web.UI.Page
    {
        public string id = "0";//询价ID
        public string treeid = "0";//客户ID
    }
}
