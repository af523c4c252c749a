/*
 * Upload endpoint for attachments that branches on the t request value. "del" deletes one
 * attachment row owned by the current user, together with its file. "get" writes all attachments
 * for a guid as JSON. Any other value saves the first posted file into a per-month uploads folder
 * and records it through AttachHelper, with t stored as the type. Stored paths are app-relative,
 * so DeleteFile can map them back with Server.MapPath.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Linq.SqlClient;
namespace mould.mould.ajax
{
    /// <summary>
    /// 上传文件
    ///  t  del 删除附件 get 。。。。。
    /// </summary>
    public class _uploadFile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string t = Request["t"];

            if (t == "del")
            {
                // int.Parse throws on a missing or non-numeric id.
                DeleteFile(int.Parse(Request["id"]));
                return;
            }
            if (t == "get")
            {
                GetFile(Request["guid"]);
                return;
            }


            SaveFile();
        }


        public void GetFile(string guid)
        { 
        
        // Style 120 formats the date as yyyy-mm-dd hh:mi:ss, and nvarchar(16) keeps it to the
        // minute; a null guid becomes "" and matches only empty guids.
        string strsql="select id, opname,  CONVERT(nvarchar(16),opdate,120) as opdate, filename,filepath from attachments where guid='"+(guid + "").Replace("'", "''")+"' ";
        System.Data.DataSet ds = DBHelper.Instance.ExeDataSet(strsql);

        string json = JsonHelper.DataTableToJson(ds.Tables[0]);
        Response.Write(json);

        }



        public void DeleteFile(int id,bool delHard=true)
        {

            // The owner filter applies to both the lookup and the delete, so an id uploaded by
            // another user removes neither file nor row.
            string owner = " and opuid=" + UserHelper.GetUserId;
            if (delHard)
            {
                // The path is read before the row is deleted, because deleting first would lose
                // it; when no owned row exists it is "" and no file is touched.
                string filepath = DBHelper.Instance.ExeScalar(" select filepath from attachments where id=" + id.ToString() + owner) + "";
                if (filepath != "") System.IO.File.Delete(Server.MapPath(filepath));
            }
            DBHelper.Instance.ExeNonquery(" delete from attachments where id=" + id.ToString() + owner);

        }


        /// <summary>
        /// 保存文件
        /// </summary>
        private void SaveFile()
        {


            // One folder per calendar month, named in yyyy-MM form under the application's uploads
            // folder, created on first use.
            string dir = AppHelper.GetAppPath() + @"uploads/" + System.DateTime.Now.ToString("yyyy-MM") + "/";
            string directory = System.Web.HttpContext.Current.Server.MapPath(dir);
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }


            // Only the first posted file is handled; a request without files throws when indexing
            // the collection.
            System.Web.HttpFileCollection filecoll = System.Web.HttpContext.Current.Request.Files;
            string filename = System.IO.Path.GetFileName(filecoll[0].FileName);
            string extname = System.IO.Path.GetExtension(filecoll[0].FileName);
            string allowExt = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext") + "";
            allowExt = allowExt.ToLower();

            // The check is a substring test on the whole lower-cased list, so ".doc" passes if
            // ".docx" appears, and a file without an extension (empty string) always passes; a
            // rejected file gets an empty response.
            if (!allowExt.Contains(extname.ToLower()))
            {
                return;
            }


            // The disk name is a fresh GUID plus the original extension, so uploads with the same
            // name never collide; the original name is kept only in the database and the reply.
            string _filename = System.Guid.NewGuid().ToString() + extname;
            string filepath = directory + _filename;
            filecoll[0].SaveAs(filepath);

            int opid = UserHelper.GetUserId;
            string opname = UserHelper.GetUserName;
            string dt = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            string guid = System.Web.HttpContext.Current.Request["guid"];
            string type = System.Web.HttpContext.Current.Request["t"];


            string id = AttachHelper.AddAttach(opid, opname, dt, filename, dir + _filename, type, guid);

            // JSON is built by hand: the file name and path are HTML-encoded, while the user name
            // and time are inserted as they are.
            string result = "{\"id\" : \"" + id + "\", \"filename\" :\"" + System.Web.HttpContext.Current.Server.HtmlEncode(filename) + "\", \"path\" : \"" + System.Web.HttpContext.Current.Server.HtmlEncode(dir + _filename) + "\", \"username\":\"" + opname + "\",\"dt\":\"" + dt + "\" }";
            System.Web.HttpContext.Current.Response.Write(result);

        }
    }





}
