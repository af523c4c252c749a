/*
 * Saves the first posted file through AppHelper.SaveFile and replies with layui-style JSON: code
 * 0, a fixed message and the saved URL under data.src. Request.Files[0] throws when no file is
 * posted.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace bid.bid
{
    public class lay_upload : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HttpPostedFile file = Request.Files[0];

            string fileurl = AppHelper.SaveFile(file); 

            string back =
            "{\"code\": 0 ," +
              "\"msg\": \"上传成功\" ," +
              "\"data\": { \"src\": \"" + fileurl + "\" }} ";

            Response.Write(back);
        }
    }
}
