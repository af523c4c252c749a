/// <summary>
/// Summary description for BidHelper
/// </summary>
public class BidHelper
{
    /// <summary>
    /// 取邮件的内容
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetMailContent(int id)
    {
        return "";
    }

 
    /// <summary>
    /// Joins the current request's host, the path from AppHelper.GetAppPath and url into an
    /// absolute http address, so it needs an active HttpContext.
    /// </summary>
    public static string GetFullUrl(string url)
    {
        if (System.Web.HttpContext.Current.Request.Url.Port == 80)
        {
            return "http://" + System.Web.HttpContext.Current.Request.Url.Host + AppHelper.GetAppPath() + url;
        }
        else
        {
            return "http://" + System.Web.HttpContext.Current.Request.Url.Host + ":" + System.Web.HttpContext.Current.Request.Url.Port + AppHelper.GetAppPath() + url;
        }
    }
    
}
