/*
 * Handles an upload popup: on click it checks the posted file's extension against a list read from
 * an XML config file, saves the file through AppHelper.SaveFile, then emits a startup script that
 * passes the saved URL and client file name to the opener window's AddAttach and closes the popup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using System.IO;



public partial class SimlpeUploadFile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string filename = System.IO.Path.GetFileName(f.PostedFile.FileName);//获取客户端文件名
        string strExt = System.IO.Path.GetExtension(f.FileName).ToLower(); //客户端文件名后缀比如".jpg"
        string allow_ext = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext").ToString();

        // If the check fails, only a message is shown through Helper.Result and nothing is saved.
        if (!allow_ext.Contains(strExt))
        {
            Helper.Result(this, "禁止上传" + strExt + "类型的文件");
        }
        else
        {

            //执行文件上传
            string url = AppHelper.SaveFile(f);

            string fname = TextBox1.Text;
            string url_str = "";
            if (fname == "")
            {
                url_str = " <a href=\"" + url + "\">" + filename + "</a>";
            }
            else
            {
                url_str = " <a href=\"" + url + "\">" + fname + "</a>";
            }
            string script = "";

            string dt = DateTime.Now.ToString("yyMMddHHmmss");
            // The id is "div_" plus twelve digits of time down to the second.
            string div = "div_" + dt;




            string cid = Request.QueryString["cid"];






            // cid, url and filename are JavaScript-string-encoded before going inside the quoted
            // arguments; div needs no encoding since it holds only the fixed prefix and digits.
            script = "window.opener.AddAttach('" + HttpUtility.JavaScriptStringEncode(cid) + "','" + div + "','" + HttpUtility.JavaScriptStringEncode(url) + "','" + HttpUtility.JavaScriptStringEncode(filename) + "'); self.close();";
            this.Page.RegisterStartupScript("uploads", "<script>" + script + "</script>");
        }
    }

}
