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

        private void SaveFile()
        {
            int treeid = int.Parse(Request["id"]);
            string projid = Request["projid"];

           if(string.IsNullOrEmpty(projid)){
               projid="0";

           }

            HttpFileCollection fc = System.Web.HttpContext.Current.Request.Files;

            HttpPostedFile file = fc[0];
            string ext = System.IO.Path.GetExtension(file.FileName).ToLower();
           

            string exts = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext").ToString();

            if (!exts.Contains(ext))
            {
                string errjson = "{ 'errorcode':'1','errtext':'禁止上传此类型文件'    }";
                System.Web.HttpContext.Current.Response.Write(errjson.Replace("'", "\""));

                return;
            }
            
            int uid = int.Parse(System.Web.HttpContext.Current.Request.Cookies["userinfo"]["userid"]);
              string username=System.Web.HttpContext.Current.Server.UrlDecode(
                System.Web.HttpContext.Current.Request.Cookies["userinfo"]["displayname"]);

            if (uid <= 0)
            {
                string errjson = "{ 'errorcode':'5','errtext':'请登录后上传'    }";
                System.Web.HttpContext.Current.Response.Write(errjson.Replace("'", "\""));

                return;
            }
            string filenameWithPath = System.IO.Path.GetFileName(file.FileName).Replace("&", "").Replace("#", "")
                .Replace("'", "").Trim();


            int Length = file.ContentLength;
            string size = (Length / 1024d).ToString("#.#");
            string ContentType = file.ContentType;
            string date = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

            string guid = Guid.NewGuid().ToString();



            Byte[] bytes = new Byte[Length];

            file.InputStream.Read(bytes, 0, Length);
            try
            {


                SqlConnection cnn = new SqlConnection(Helper.GetCon());
                SqlCommand cmd = new SqlCommand();

                cmd.Connection = cnn;

                cmd.CommandText =
                  " insert into edoc_docs(username,docs,filename,ext,length,contentType,size,isdelete,treeid,uid,click,guid,tag,projid) values (@username,@docs,@filename,@ext,@length,@contenttype,@size,0,@treeid,@uid,0,@guid,'',@projid);  select SCOPE_IDENTITY() ";

                SqlParameter sqlF = new SqlParameter("@docs", SqlDbType.VarBinary);
                sqlF.Value = bytes;



                cmd.Parameters.Add(sqlF);
                cmd.Parameters.AddWithValue("@username", username);
                cmd.Parameters.AddWithValue("@filename", filenameWithPath);
                cmd.Parameters.AddWithValue("@ext", ext);
                cmd.Parameters.AddWithValue("@length", Length);
                cmd.Parameters.AddWithValue("@contentType", ContentType);
                try
                {
                    float.Parse(size);
                }
                catch
                {
                    size = "1";

                }
                cmd.Parameters.AddWithValue("@size", size);

                 cmd.Parameters.AddWithValue("@uid", uid);
                 cmd.Parameters.AddWithValue("@guid", guid);
                 cmd.Parameters.AddWithValue("@treeid", treeid);
                 cmd.Parameters.AddWithValue("@projid", projid);
                cnn.Open();

             object fid=  cmd.ExecuteScalar();

                cnn.Close();

                string successjson = "{ 'errorcode':'0','errtext':'','filename':'" + filenameWithPath + "','size':'" + size
                    + " KB','date':'" + date + "','id':'" + fid + "', 'guid':'" + guid + "', 'treeid':'" + treeid+ "','username':'"+username+"' }";
                System.Web.HttpContext.Current.Response.Write(successjson.Replace("'", "\""));


            }
            catch (Exception ex)
            {
                string errjson = "{ 'errorcode':'15','errtext':'上传失败," + ex.Message + "'}";
                System.Web.HttpContext.Current.Response.Write(errjson.Replace("'", "\""));
            }






        }
    }
}
