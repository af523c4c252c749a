/*
 * Saves an uploaded picture through AppHelper.SavePicture with 1000 and 900. It then passes the
 * stored name to upload2.aspx in session key "orginFile".
 */
namespace Dotnet.Admin {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public partial class Upload : System.Web.UI.Page {

        protected void Page_Load(object sender, EventArgs e) {

        }

        protected void Button1_Click(object sender, EventArgs e) { 
            
            // Without a file the click does nothing.
            if (f.HasFile) {//已经存在
                string origin_file_name= AppHelper.SavePicture(f, 1000, 900);
                Session["orginFile"] = origin_file_name;//存入Session
                Response.Redirect("upload2.aspx");

            }
        }
    }
}
