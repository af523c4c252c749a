/*
 * The page's load does nothing; its two public string flags start at "0" and can be read from the
 * page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DNHelper;
using System.Data.SqlClient;


namespace bid.bid
{
    public partial class docs : System.Web.UI.Page
    {
        public string use_pdf_preview = "0";
        public string use_pdf_preview_dwg = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
         
        }
    }
}
