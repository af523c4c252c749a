/*
 * Checks whether the current user is an administrator or an auditor, caching each true answer in
 * session state, and matches ;-separated role lists the same way R does, but with single role
 * names.
 */
using System;
using System.Linq;
using System.Web;
using DNGCore;

public class RoleHelper
{
    public static bool IsAdmin
    {
        get
        {
            // Uses the same session keys as R, so a true cached by either class is seen by the
            // other; R.IsAudit also accepts administrators, so after R caches isaudit for an
            // administrator, IsAudit here returns true as well.
            return GetRole("isadmin", "administrators");
        }
    }

    public static bool IsAudit
    {
        get
        {
            return GetRole("isaudit", "audit");
        }
    }



    /// <summary>
    /// A false result is never stored, so it is checked again on every call.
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
            if (UserHelper.IsInAnyRoles(rolelist))
            {
                b = true;
                HttpContext.Current.Session[key] = true;
            }
        }

        return b;
    }

    /// <summary>
    /// Matches exactly as R.IsInAnyRoles does: case is ignored, empty entries in MyRole are
    /// skipped, and "all roles" in SearchRole matches anyone.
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
