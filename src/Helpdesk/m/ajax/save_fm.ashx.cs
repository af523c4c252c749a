/*
 * Accepts a base64 image in the base64 request value, written as a data URL. It decodes the part
 * after the first comma into a new .jpg file in a month folder under uploads/ and responds with
 * the file's app-relative path. A value with no comma gets an empty response.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;

namespace helpdesk.m.ajax
{
    public class save_fm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string imgBase64Str = Request["base64"] ?? "";
            if (imgBase64Str.Contains(","))
            {
                // Only the second comma-separated piece is kept. With
                // "data:image/jpeg;base64,QUJD" this gives "QUJD".
                imgBase64Str = imgBase64Str.Split(',')[1];
                string url = processImg(imgBase64Str);
                Response.Write(url);
            }

            else
                Response.Write("");

        }


        public string processImg(string imgdata)
        {

            // The folder name uses the current year and month, so files from different months land
            // in separate folders.
            string rdir = helpdesk.AppHelper.GetAppPath() + "uploads/" + DateTime.Now.ToString("yyyy-MM") + "/";
            string dir = Server.MapPath(rdir);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }


            // Invalid base64 raises FormatException here, and nothing in this class handles it.
            byte[] arr = Convert.FromBase64String(imgdata);
            // The GUID file name is unique per upload. The .jpg extension is fixed regardless of
            // the actual image type.
            string fn = Guid.NewGuid().ToString() + ".jpg";
            string relFilePath = rdir + fn;


            using (FileStream fs = new FileStream(Server.MapPath(relFilePath), FileMode.OpenOrCreate))
            {
                fs.Write(arr, 0, arr.Length);
                fs.Flush();

            }

            return relFilePath;
        }

    }
}
