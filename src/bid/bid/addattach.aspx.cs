/*
 * Uploads one file and appends an HTML link to it onto the bid_lists row given by the id query
 * value. With t=img, only jpg, jpeg, png and bmp names are accepted and the link goes into
 * projimg. Otherwise any file is accepted and the link, followed by <br>, goes into projatta.
 * Helper.Result reports the outcome.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
namespace bid.bid
{
    public partial class addattach : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void btn_upload_Click(object sender, EventArgs e)
        {
            string fileName = System.IO.Path.GetFileName(f.PostedFile.FileName);
            // The extension is lower-cased, so a name ending in .JPG passes the image check. Only
            // the file name is examined.
            string fileExtension = System.IO.Path.GetExtension(f.FileName).ToLower();
        
            if (Request.QueryString["t"] == "img")
            {
                if (fileExtension != ".jpg" && fileExtension != ".jpeg" && fileExtension != ".png" && fileExtension != ".bmp")
                {
                    Helper.Result(this, "附件必须是图片格式");
                    return;
                }
            }



            string id = Request.QueryString["id"];
            string filepath = AppHelper.SaveFile(f);
            string node = " <a  href=\"" + filepath + "\">" + HttpUtility.HtmlEncode(fileName) + "</a>"; 

            SqlParameter[] p = {
                new SqlParameter("@node",node),
                new SqlParameter("@id",id)
                };

            // The new link is concatenated after the column's current text with an &nbsp;
            // separator, so earlier links are kept.
            if (Request.QueryString["t"] == "img")
                 DBHelper.Instance.ExeNonquery("update bid_lists set projimg=projimg+'&nbsp;'+@node where id=@id", p);
            else
                DBHelper.Instance.ExeNonquery("update bid_lists set projatta=projatta+'&nbsp;'+@node+'<br>' where id=@id", p);

            Helper.Result(this, "操作成功");


        }

    }
}
