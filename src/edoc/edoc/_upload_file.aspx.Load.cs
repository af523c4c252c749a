/*
 * Answers every request, first load or postback, by setting a JSON content type and passing the
 * work to SaveFile.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;
namespace edoc.edoc
{
    public partial class _upload_file : System.Web.UI.Page
    {

      
        protected void Page_Load(object sender, EventArgs e)
        {
            System.Web.HttpContext.Current.Response.ContentType = "application/json";
            SaveFile();

        }
    }
}
