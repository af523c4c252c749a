/*
 * Handles the upload of a single document. It checks the file's extension against a configured
 * list and checks that the caller is logged in, then saves the file through AppHelper.SaveFile,
 * stores its bytes and details in edoc_docs, and writes a JSON reply. Replies are built with
 * single quotes that are then turned into double quotes. errorcode 0 means success, while 1, 5 and
 * 15 come from the extension check, the login check and the database step.
 */
using edoc.global;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace edoc.edoc
{ 
    public partial class _upload_file : System.Web.UI.Page
    {
        private void SaveFile()
        {
            // A missing or non-numeric id makes int.Parse throw before anything is written; an
            // empty projid is stored as "0".
            int treeid = int.Parse(Request["id"]);
            string projid = Request["projid"];
            string note = Request["note"]??"";
            if(string.IsNullOrEmpty(projid))
            {
                projid="0";
            }

            HttpFileCollection files = HttpContext.Current.Request.Files;
            // Only the first posted file is handled.
            HttpPostedFile file = files[0];

            string ext = System.IO.Path.GetExtension(file.FileName).ToLower();

            string allow_ext = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext").ToString();

            // The check is a substring match against the whole configured value.
            if (!allow_ext.Contains(ext))
            {
                string err = "{ 'errorcode':'1','errtext':'禁止上传此类型文件'    }";
                HttpContext.Current.Response.Write(err.Replace("'", "\""));
                return;
            }

            int userid = 0;
            // userid stays 0 unless the request is authenticated and the identity name parses as
            // an integer; 0 or less is refused with errorcode 5.
            if (HttpContext.Current.Request.IsAuthenticated)
            {
                int.TryParse(HttpContext.Current.User.Identity.Name, out userid);
            }

            if (userid <= 0)
            {
                string err = "{ 'errorcode':'5','errtext':'请登录后上传'    }";
                HttpContext.Current.Response.Write(err.Replace("'", "\""));
                return;
            }

            // The display name is URL-decoded from the userinfo cookie; if that cookie is missing,
            // this line throws outside the try.
            string displayname = HttpContext.Current.Server.UrlDecode(HttpContext.Current.Request.Cookies["userinfo"]["displayname"]);

            // The whole file is read into memory for the docs column, while AppHelper.SaveFile
            // supplies the value stored in murl.
            int length = file.ContentLength;
            byte[] bytes = new byte[length];
            file.InputStream.Read(bytes, 0, length);

            string url = AppHelper.SaveFile(file);

            // Removing ' keeps the name intact in the reply, where every single quote later
            // becomes a double quote.
            string filename = System.IO.Path.GetFileName(file.FileName).Replace("&", "").Replace("#", "").Replace("'", "").Trim();

            // Size in KB to one decimal: 2560 bytes gives "2.5", but anything under 52 bytes gives
            // "" because "#.#" prints nothing for zero, and the parse check below then stores "1".
            string size = (length / 1024d).ToString("#.#");
            string contenttype = file.ContentType;
            string sys_date = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

            string guid = Guid.NewGuid().ToString();

            try
            {
                System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(Helper.GetCon());
                System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand();

                sqlComm.Connection = sqlConn;

                // Inserting and selecting SCOPE_IDENTITY() in one command lets ExecuteScalar
                // return the new document id; isdelete and click start at 0, and tag starts empty.
                sqlComm.CommandText = " insert into edoc_docs(username,murl,docs,filename,ext,length,contentType,size,isdelete,treeid,uid,click,guid,note,tag,projid) values (@username,@murl,@docs,@filename,@ext,@length,@contenttype,@size,0,@treeid,@uid,0,@guid,@note,'',@projid);  select SCOPE_IDENTITY() ";
                        //添加参数
                sqlComm.Parameters.AddWithValue("@murl", url);
                // The file bytes are typed as VarBinary explicitly, while the other parameters use
                // AddWithValue and take their type from the .NET value.
                sqlComm.Parameters.Add("@docs", System.Data.SqlDbType.VarBinary).Value = bytes;
                sqlComm.Parameters.AddWithValue("@username", displayname);
                sqlComm.Parameters.AddWithValue("@filename", filename);
                sqlComm.Parameters.AddWithValue("@ext", ext);
                sqlComm.Parameters.AddWithValue("@length", length);
                sqlComm.Parameters.AddWithValue("@note", note);
                sqlComm.Parameters.AddWithValue("@contentType", contenttype);

                try
                {
                    float.Parse(size);
                }
                catch
                {
                    size = "1";
                }


                sqlComm.Parameters.AddWithValue("@size", size);
                sqlComm.Parameters.AddWithValue("@uid", userid);
                sqlComm.Parameters.AddWithValue("@guid", guid);
                sqlComm.Parameters.AddWithValue("@treeid", treeid);
                sqlComm.Parameters.AddWithValue("@projid", projid);

                // Any failure from opening the connection to running the insert is caught below
                // and reported with errorcode 15 and the exception message.
                sqlConn.Open();

                object newid = sqlComm.ExecuteScalar();
                sqlConn.Close();

                // The success reply carries the new id, guid, tree id and display name along with
                // the size and timestamp.
                string result = "{ 'errorcode':'0','errtext':'','filename':'" + filename + "','size':'" + size + " KB','date':'" + sys_date + "','id':'" + newid?.ToString() + "', 'guid':'" + guid + "', 'treeid':'" + treeid+"','username':'"+displayname+"' }";

                HttpContext.Current.Response.Write(result.Replace("'", "\""));
            }
            catch (Exception ex)
            {
                string result = "{ 'errorcode':'15','errtext':'上传失败," + ex.Message + "'}";

                HttpContext.Current.Response.Write(result.Replace("'", "\""));
             }

             
        }
    }
}
