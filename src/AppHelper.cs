/*
 * Resolves the application's virtual root and stores uploads in a monthly uploads folder under
 * GUID file names, returning the virtual URL that pages keep. SavePicture also shrinks images to
 * fit a box and re-encodes them as JPEG. The nested helpdesk classes add no members and only
 * expose the same static methods under those namespaces.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

//应用路径与文件上传
public class AppHelper
{
    //应用虚拟根路径，以 / 开头并以 / 结尾
    public static string GetAppPath()
    {
        string path = HttpRuntime.AppDomainAppVirtualPath ?? "/";
        // An app at the site root gives "/", and an app under /hd gives "/hd/".
        return path.EndsWith("/") ? path : path + "/";
    }

    //uploads/yyyy-MM/ 目录（不存在则创建）
    private static string GetUploadDir()
    {
        string dir = GetAppPath() + "uploads/" + DateTime.Now.ToString("yyyy-MM") + "/";
        string physical = HttpContext.Current.Server.MapPath(dir);
        if (!Directory.Exists(physical))
        {
            Directory.CreateDirectory(physical);
        }
        return dir;
    }

    public static string SaveFile(FileUpload f)
    {
        return SaveFile(f.PostedFile);
    }

    //保存上传文件，返回虚拟路径
    public static string SaveFile(HttpPostedFile file)
    {
        // Only the extension of the client's file name is kept, lower-cased, so "Photo.JPG" is
        // stored as "<guid>.jpg". A name without an extension gives a stored file without one.
        string url = GetUploadDir() + Guid.NewGuid().ToString() + Path.GetExtension(file.FileName).ToLower();
        file.SaveAs(HttpContext.Current.Server.MapPath(url));
        return url;
    }

    //按最大宽高等比缩小后保存为 jpg，返回虚拟路径
    public static string SavePicture(FileUpload f, int maxWidth, int maxHeight)
    {
        string url = GetUploadDir() + Guid.NewGuid().ToString() + ".jpg";
        using (System.Drawing.Image img = System.Drawing.Image.FromStream(f.PostedFile.InputStream))
        {
            // The scale is capped at 1.0, so images are never enlarged. A 1600x1200 image fitted
            // into 800x800 gives min(0.5, 0.667) = 0.5 and is saved as 800x600.
            double scale = Math.Min(1.0, Math.Min((double)maxWidth / img.Width, (double)maxHeight / img.Height));
            // Truncation could give 0 for a very thin image, so Max keeps at least one pixel.
            int w = Math.Max(1, (int)(img.Width * scale));
            int h = Math.Max(1, (int)(img.Height * scale));
            using (Bitmap bmp = new Bitmap(img, w, h))
            {
                bmp.Save(HttpContext.Current.Server.MapPath(url), ImageFormat.Jpeg);
            }
        }
        return url;
    }
}

//Admin.Master 与 m/ajax 以 helpdesk.AppHelper 调用；在 namespace helpdesk.m.ajax 里
//helpdesk 指向 helpdesk.helpdesk，所以两处都有同一个类
namespace helpdesk
{
    public class AppHelper : global::AppHelper
    {
    }
}

namespace helpdesk.helpdesk
{
    public class AppHelper : global::AppHelper
    {
    }
}

//edoc 的上传页 using edoc.global，使用全局 AppHelper
namespace edoc.global
{
}
