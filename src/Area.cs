/*
 * Supplies the area list from the mould_area table, read through Helper's cache under the key
 * "area", and binds it to drop-down lists; it also reads the visitor's chosen area text and value
 * back from URL-decoded cookies.
 */
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

public class Area
{
    /// <summary>
    /// Binds name/value pairs and leaves the list disabled unless enabled is true; CssClass is
    /// appended to, so binding the same control twice adds form-control twice.
    /// </summary>
    public static void BindDdl(DropDownList ddl, bool enabled = false)
    {
        DataSet ds = Area.GetArea();
        ddl.CssClass += " form-control";
        ddl.Attributes.Add("lay-ignore", "");
        ddl.Enabled = enabled;

        ddl.DataSource = ds;
        ddl.DataTextField = "name";
        ddl.DataValueField = "value";
        ddl.DataBind();
    }

    public static DataSet GetArea()
    { 
        string sql = " select name, value from mould_area order by orderid desc ";
                   
        var ds = Helper.GetCache("area", sql) as DataSet;

        return ds;
 
    }

    /// <summary>
    /// Returns an empty string when the areatext cookie is absent or decoding fails, because the
    /// catch swallows every exception, including the null access on a missing cookie.
    /// </summary>
    public static string MyAreaText
    {
        get
        {
            try
            {
                return HttpContext.Current.Server.UrlDecode(HttpContext.Current.Request.Cookies["areatext"].Value);
            }
            catch
            {
                return "";
            }
        }
    }

    /// <summary>
    /// Follows the same rule as MyAreaText, but reads the areavalue cookie.
    /// </summary>
    public static string MyAreaValue
    {
        get
        {
            try
            {
                return HttpContext.Current.Server.UrlDecode(HttpContext.Current.Request.Cookies["areavalue"].Value);
            }
            catch
            {
                return "";
            }
        }
    }

}
