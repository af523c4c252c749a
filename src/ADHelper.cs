/*
 * Queries Active Directory for person accounts and checks account passwords against it. GetEntry
 * builds the root DirectoryEntry from app settings and can narrow it to one OU. The searches
 * filter on sAMAccountName after Escape, and Prop turns each result attribute into a string.
 * LoginByAccount first searches with the configured service account, then binds again as the found
 * user to test the password.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Web.Configuration;

//域用户信息
public class ADUserInfo
{
    /// <summary>
    /// Every field starts as "", so a directory attribute that is missing leaves an empty string,
    /// never null.
    /// </summary>
    public string Username = "";
    public string DisplayName = "";
    public string Email = "";
    public string Tel = "";
    public string Fax = "";
    public string Mobile = "";
    public string Title = "";
    public string Department = "";
    public string Company = "";
    public string City = "";
    public string Office = "";
}

//活动目录：查询域用户、验证帐号密码；路径与帐号取自 web.config 的 adpath、adusername、adpassword
public class ADHelper
{
    private static DirectoryEntry GetEntry(string scope)
    {
        string path = WebConfigurationManager.AppSettings["adpath"] ?? "";
        if (scope != "")
        {
            // The search starts at index 7, past the two slashes of the scheme, so i is the slash
            // that ends the server name.
            int i = path.IndexOf('/', "LDAP://".Length);
            path = path.Substring(0, i + 1) + "OU=" + scope + "," + path.Substring(i + 1);
        }
        return new DirectoryEntry(path, WebConfigurationManager.AppSettings["adusername"], WebConfigurationManager.AppSettings["adpassword"]);
    }

    public static List<ADUserInfo> SearchAdUsers(string name)
    {
        return SearchAdUsers(name, "");
    }

    public static List<ADUserInfo> SearchAdUsers(string name, string scope)
    {
        List<ADUserInfo> list = new List<ADUserInfo>();
        DirectorySearcher searcher = new DirectorySearcher(GetEntry(scope));
        // An empty name becomes the * wildcard and lists every person account. Any other name is
        // escaped, so a * inside it matches literally.
        searcher.Filter = "(&(objectClass=user)(objectCategory=person)(sAMAccountName=" + (name == "" ? "*" : Escape(name)) + "))";
        foreach (SearchResult r in searcher.FindAll())
        {
            ADUserInfo u = new ADUserInfo();
            u.Username = Prop(r, "sAMAccountName");
            u.DisplayName = Prop(r, "displayName");
            u.Email = Prop(r, "mail");
            u.Tel = Prop(r, "telephoneNumber");
            u.Fax = Prop(r, "facsimileTelephoneNumber");
            u.Mobile = Prop(r, "mobile");
            u.Title = Prop(r, "title");
            u.Department = Prop(r, "department");
            u.Company = Prop(r, "company");
            u.City = Prop(r, "l");
            u.Office = Prop(r, "physicalDeliveryOfficeName");
            list.Add(u);
        }
        return list;
    }

    //先用配置的帐号找到该用户，再用其密码绑定
    public static bool LoginByAccount(string account, string password)
    {
        try
        {
            DirectorySearcher searcher = new DirectorySearcher(GetEntry(""));
            searcher.Filter = "(&(objectClass=user)(sAMAccountName=" + Escape(account) + "))";
            SearchResult r = searcher.FindOne();
            // An empty password returns false before any bind is tried.
            if (r == null || string.IsNullOrEmpty(password))
            {
                return false;
            }
            string dn = Prop(r, "distinguishedName");
            // The user's distinguished name is used for the bind, falling back to the raw account
            // when the result has no such attribute.
            DirectoryEntry entry = new DirectoryEntry(r.Path, dn == "" ? account : dn, password);
            // RefreshCache forces the bind, so a wrong password throws here. The catch turns that,
            // like any search or configuration failure, into false.
            entry.RefreshCache();
            return true;
        }
        catch
        {
            return false;
        }
    }

    private static string Prop(SearchResult r, string name)
    {
        // Only the first value of a multi-valued attribute is returned, and a missing or empty
        // attribute gives "".
        return r.Properties.Contains(name) && r.Properties[name].Count > 0 ? r.Properties[name][0].ToString() : "";
    }

    private static string Escape(string value)
    {
        // The backslash is replaced first, so the backslashes added by later replacements are not
        // escaped again. For example, "a*b" becomes "a\2ab".
        return (value ?? "").Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
    }
}
