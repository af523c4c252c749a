/*
 * Checks the pid query string and finds the folder id used for uploads: the edoc_folder row linked
 * to the project, or the project id itself when there is none.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace bid.bid
{
    public partial class add_file : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The parse is only a check: a missing or non-numeric pid ends the response, so
                // the query below only receives an integer string.
                int.Parse(Request.QueryString["pid"]);
            }
            catch {
                Response.End();
            }


            id = Request.QueryString["pid"];
          

            treeid = Convert.ToString(DBHelper.Instance.ExeScalar(" select id from edoc_folder where projid=" + id));
            if (treeid == "")
            {
                treeid = id;
            }
        }
    }
}
