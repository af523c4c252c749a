/*
 * Works out the signed-in user from the forms-authentication identity, whose name holds the
 * numeric uid, and reads that user's display name, login name, department and roles. Every member
 * starts from GetUserId, so an anonymous request or a non-numeric identity name gives 0, and each
 * lookup then returns an empty string.
 */
using System;
using System.Data.SqlClient;
using System.Web;

//当前登录用户（表单验证票据的名称就是 uid）
public class UserHelper
{
    public static int GetUserId
    {
        get
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx == null || ctx.User == null || !ctx.User.Identity.IsAuthenticated)
            {
                return 0;
            }
            int uid;
            // If the name doesn't parse, TryParse leaves uid at 0, so callers see the same result
            // as for an anonymous user.
            int.TryParse(ctx.User.Identity.Name, out uid);
            return uid;
        }
    }

    //显示名：先取 userinfo cookie，再取数据库
    public static string GetUserName
    {
        get
        {
            int uid = GetUserId;
            if (uid <= 0)
            {
                return "";
            }
            HttpCookie c = HttpContext.Current.Request.Cookies["userinfo"];
            // The cookie is used only when its userid matches the current uid, so a cookie left
            // over from another account falls through to the database.
            if (c != null && c["userid"] == uid.ToString() && !string.IsNullOrEmpty(c["displayname"]))
            {
                return HttpUtility.UrlDecode(c["displayname"]);
            }
            return GetField("displayname", uid);
        }
    }

    public static string GetLoginName
    {
        get
        {
            return GetField("username", GetUserId);
        }
    }

    public static string GetDeptname
    {
        get
        {
            return GetField("department", GetUserId);
        }
    }

    private static string GetField(string col, int uid)
    {
        if (uid <= 0)
        {
            return "";
        }
        // The column name goes into the statement as text, while uid is passed as a parameter; if
        // ExeScalar gives null, appending "" turns it into an empty string.
        string sql = " select " + col + " from users_users where uid=@uid ";
        return DBHelper.Instance.ExeScalar(sql, new SqlParameter[] { new SqlParameter("@uid", uid) }) + "";
    }

    //以 ; 分隔的角色
    public static string MyRole
    {
        get
        {
            int uid = GetUserId;
            return uid > 0 ? UsersHelper.GetUserRolesString(uid) : "";
        }
    }

    public static bool IsInRole(string role)
    {
        // Empty entries, such as the one after the trailing ';' that GetUserRolesString adds, are
        // skipped, and case is ignored, so "Administrators" matches "administrators".
        foreach (string r in MyRole.Split(';'))
        {
            if (r != "" && string.Equals(r, role, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsInAnyRoles(string roles)
    {
        return R.IsInAnyRoles(roles, MyRole);
    }
}
