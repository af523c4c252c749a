/*
 * Upload endpoint that saves the first posted file into a per-month uploads folder under a GUID
 * name and writes no database record. It replies with a JSON object in JSON-RPC 2.0 form, where
 * "result" is the original file name and "id" is the saved app-relative path.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace quote.quote.Ajax
{
    public class _uploadFileToDisk : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The folder is named by year and month in yyyy-MM form under the application path and
            // is created on first use.
            string dir = AppHelper.GetAppPath() + @"uploads/" + System.DateTime.Now.ToString("yyyy-MM") + "/";
            string directory = System.Web.HttpContext.Current.Server.MapPath(dir);
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            // Only the first posted file is used; a request without files throws here.
            System.Web.HttpFileCollection filecoll = System.Web.HttpContext.Current.Request.Files;
            string filename = System.IO.Path.GetFileName(filecoll[0].FileName);
            string extname = System.IO.Path.GetExtension(filecoll[0].FileName);
            string ext = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext")+"";
            ext = ext.ToLower();

            // A substring test on the lower-cased allowed list: a file without an extension always
            // passes, and a rejected file gets an empty response.
            if (!ext.Contains(extname.ToLower()))
            {
                return;
            }


            // The GUID name prevents collisions; the original name is only echoed back in the
            // reply.
            string _filename = System.Guid.NewGuid().ToString() + extname;
            string filepath = directory + _filename;
            filecoll[0].SaveAs(filepath);

            // Both values are HTML-encoded before being placed in the hand-built JSON string.
            string result = "{\"jsonrpc\" : \"2.0\", \"result\" :\"" + System.Web.HttpContext.Current.Server.HtmlEncode(filename) + "\", \"id\" : \"" + System.Web.HttpContext.Current.Server.HtmlEncode(dir + _filename) + "\"}";
            System.Web.HttpContext.Current.Response.Write(result);

        }
    }
}
