/*
 * Handles the crop step of an image upload popup. It reads the crop rectangle from the posted
 * x1/x2/y1/y2 fields and copies that region of the original image, whose virtual path is in
 * Session["orginFile"], into a temporary file. MakeSLT then shrinks the crop to a fixed-size JPEG
 * in the monthly uploads folder. The new path and the original path go back to the opener window
 * through ResetImg, and then the popup closes.
 */
namespace Dotnet.Admin {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Drawing;
    using System.Drawing.Imaging;

    public partial class Upload2 : System.Web.UI.Page {


        protected void Button1_Click(object sender, EventArgs e) {
           
            // Coordinates arrive as decimal text, and Convert.ToInt32 rounds to the nearest
            // integer, so "10.6" becomes 11. A missing or non-numeric field throws.
            int x1 = Convert.ToInt32(float.Parse(Request.Form["x1"]));
            int x2 = Convert.ToInt32(float.Parse(Request.Form["x2"]));
            int y1 = Convert.ToInt32(float.Parse(Request.Form["y1"]));
            int y2 = Convert.ToInt32(float.Parse(Request.Form["y2"]));
             
            if (Session["orginFile"] == null) { //不然就不可用
                return;
            }
            
            string folder = AppHelper.GetAppPath() + "uploads/" + DateTime.Now.ToString("yyyy-MM") + "/";

            if (!System.IO.Directory.Exists(Server.MapPath(folder))) {
                System.IO.Directory.CreateDirectory(Server.MapPath(folder));//创建存放区域
            }
            System.IO.Directory.CreateDirectory(Server.MapPath(AppHelper.GetAppPath() + "temp/"));
            // The temp file and the final file share this stamp, so temp/T<stamp>.jpg becomes
            // uploads/.../S<stamp>.jpg.
            string stamp = DateTime.Now.ToString("yyyyMMddhhmmss");
            string file = AppHelper.GetAppPath() + "temp/T" + stamp + ".jpg";
            string newfile = folder + "S" + stamp + ".jpg";

            Bitmap bmpSource = new Bitmap(Server.MapPath(Session["orginFile"].ToString()));
            //输出缩略图
            Bitmap bmpTarget = new Bitmap(x2 - x1, y2 - y1);
            //将原图指定位置的方形区域填充到缩略图中，缩略图想要的样式
            for (int m = 0; m < x2 - x1; m++) {
                for (int n = 0; n < y2 - y1; n++) {

                    // Target pixel (m, n) takes source pixel (x1 + m, y1 + n), so with x1 = 10 and
                    // y1 = 20, source (10, 20) lands at (0, 0). A crop that reaches past the
                    // source makes GetPixel throw. When x2 <= x1 or y2 <= y1, the Bitmap
                    // constructor above throws.
                    bmpTarget.SetPixel(m, n, bmpSource.GetPixel(x1 + m, y1 + n));

                }
            }
            // The crop is written in BMP format. MakeSLT reads it back with Image.FromFile, which
            // goes by the file content rather than its name.
            bmpTarget.Save(Server.MapPath(file), System.Drawing.Imaging.ImageFormat.Bmp);
            bmpTarget.Dispose();
            bmpSource.Dispose();
          

            MakeSLT(Server.MapPath(file), Server.MapPath(newfile));
            
         
            this.Page.RegisterClientScriptBlock("ok", "<script>window.opener.ResetImg('" + newfile + "','" + Session["orginFile"].ToString() + "');  window.close();</script>");//输出关闭窗口脚本
        }

        /// <summary>
        /// Scales the whole image to exactly 200x250 with GetThumbnailImage, so a crop of any other
        /// aspect ratio is stretched. The result is saved with the JPEG encoder at quality 100.
        /// </summary>
        private void MakeSLT(string oldImagePath, string newImagePath) {
            //加载原始图片
            int newWidth = 200;
            int newHeight = 250;//过大失真
            int quality = 100;
            System.Drawing.Image img = System.Drawing.Image.FromFile(oldImagePath);

            System.Drawing.Image imgnew = img.GetThumbnailImage(newWidth, newHeight, new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback), new IntPtr());
            //创建一个新图片
            Bitmap bmp = new Bitmap(imgnew);

            //获取jpg编码格式

            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo encoder = null;
            // Keeps the last encoder whose MIME type is image/jpeg.
            foreach (ImageCodecInfo item in encoders) {
                if (item.MimeType == "image/jpeg")
                    encoder = item;
            }

            //设置jpg的压缩参数
            EncoderParameters encoderParams = new EncoderParameters();
            encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
            //保存新图片
            bmp.Save(newImagePath, encoder, encoderParams);
            bmp.Dispose();
            imgnew.Dispose();
            img.Dispose();

             

        }
        /// <summary>  
        /// 不做处理直接返回true  
        /// </summary>  
        /// <returns></returns>  
        public bool ThumbnailCallback() {

            return true;
        }


    }
}
