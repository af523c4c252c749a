/*
 * Checks the current user's roles, caching each true answer in session state, and matches
 * ;-separated role lists. The role lists are nested, so an administrator also passes IsAudit and
 * IsSupporter.
 */
using System;
using System.Web;
using System.Web.UI;

public class R
{

    /// <summary>
    /// Each role list contains the roles above it, so Supporter accepts Administrators, Audit and
    /// Supporter.
    /// </summary>
    public static string Administrators = "Administrators";

    public static string Audit = "Administrators;Audit";

    public static string Supporter = "Administrators;Audit;Supporter";

    public static bool IsAdmin
    {
        get
        {
            return GetRole("isadmin", R.Administrators);
        }
    }

    public static bool IsAudit
    {
        get
        {
            return GetRole("isaudit", R.Audit);
        }
    }

    public static bool IsSupporter
    {
        get
        {
            return GetRole("issupporter", R.Supporter);
        }
    }

    /// <summary>
    /// Only true is cached: a false result goes back to UserHelper on every call, while a cached
    /// true lasts for the whole session.
    /// </summary>
    private static bool GetRole(string key, string rolelist)
    {
        bool b = false;
        
        if (HttpContext.Current.Session[key] != null)
        {
            b = bool.Parse(HttpContext.Current.Session[key].ToString());
        }
        else
        {
            if (UserHelper.IsInAnyRoles( rolelist))
            {
                b = true;
                HttpContext.Current.Session[key] = true;
            }
        }

        return b;
    }

    /// <summary>
    /// Returns true when SearchRole contains "all roles", or when any non-empty entry of MyRole
    /// equals an entry of SearchRole, ignoring case; for example, SearchRole "Administrators;Audit"
    /// and MyRole "audit;" gives true, and the empty entry after the last ; is skipped.
    /// </summary>
    public static bool IsInAnyRoles(string SearchRole, string MyRole)
    {
        if (SearchRole.ToLower().Contains("all roles"))
        {
            return true;
        }
        else
        {
            string[] myRoles = MyRole.ToLower().Split(';');
            string[] searchRoles = SearchRole.ToLower().Split(';');

            foreach (string myrole in myRoles)
            {
                if (!string.IsNullOrEmpty(myrole))
                {
                    foreach (string rolename in searchRoles)
                    {
                        if (myrole == rolename.ToLower())
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
