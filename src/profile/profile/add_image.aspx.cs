/*
 * Lets a user attach up to five images to the item given by pid. The upload button passes each
 * FileUpload that holds a file to UploadDocs with the same user name, user id and timestamp, so
 * one batch shares one opdate. UploadDocs skips any file whose extension is not a listed image
 * type, saves the file with AppHelper.SaveFile, and inserts a sln_images row with the returned
 * path and empty types and note. Afterwards the parent frame is pointed at sln_details_img.aspx
 * for the pid.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
namespace profile.profile
{
    public partial class add_image : System.Web.UI.Page
    {
        /// <summary>
        /// Reassigned from the query string on every request, including the postback that runs the
        /// upload handler.
        /// </summary>
        private string pid = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
           pid = Request.QueryString["pid"];
        
        }
        protected void btn_upload_Click(object sender, EventArgs e)
        {
            string username = UserHelper.GetUserName;
            int uid = UserHelper.GetUserId;
            // DateTime.Now.ToString() uses the current culture's format, and that string is what
            // is stored as opdate.
            string opdate = DateTime.Now.ToString();
            if (FileUpload1.HasFile)
            {
                UploadDocs(FileUpload1, username, uid, opdate);
            }
            if (FileUpload2.HasFile)
            {
                UploadDocs(FileUpload2, username, uid, opdate);
            }
            if (FileUpload3.HasFile)
            {
                UploadDocs(FileUpload3, username, uid, opdate);
            }
            if (FileUpload4.HasFile)
            {
                UploadDocs(FileUpload4, username, uid, opdate);
            }
            if (FileUpload5.HasFile)
            {
                UploadDocs(FileUpload5, username, uid, opdate);
            }
           
            this.Page.RegisterStartupScript("pop", "<script>parent.location.href='sln_details_img.aspx?pid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(pid)) + "';</script>");
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="f">FileUpload控件</param>
        /// <param name="name">上传者</param>
        /// <param name="uid">上传者id</param>
        /// <param name="opdate">上传日期</param>
        public void UploadDocs(FileUpload f, string name, int uid, string opdate)
        {

            // The check uses the lower-cased extension, so .PNG and .png both pass. A rejected
            // file is skipped without a message, and the remaining controls are still processed.
            string fileExtension = System.IO.Path.GetExtension(f.FileName).ToLower();

            if (fileExtension != ".jpg" &&
                fileExtension != ".jpeg" &&
                fileExtension != ".png" &&
                fileExtension != ".gif" &&
                fileExtension != ".bmp" &&
                fileExtension != ".tif")
            {
                return;
            }

            // The file is saved first so that its returned path can be stored in imgurl.
            string filepath = AppHelper.SaveFile(f);

            string sql = @" insert into sln_images(imgurl,types,note,pid,opusername,opuid,opdate) 
                            values (@imgurl,@types,@note,@pid,@opusername,@opuid,@opdate);  ";

                    SqlParameter[] p = {
                new SqlParameter("@imgurl",filepath),
                new SqlParameter("@types",""),
                new SqlParameter("@note",""),
                new SqlParameter("@pid",pid),
                new SqlParameter("@opusername",name),
                new SqlParameter("@opuid",uid),
                new SqlParameter("@opdate",opdate)

                };

            DBHelper.Instance.ExeNonquery(sql, p);



        }
    }
}
