/*
 * Serves the status page with an empty load handler, so it runs no logic of its own.
 */
using System;
using System.Web;
using System.Web.UI;

namespace bid.bid
{
    public class sln_details_status : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
