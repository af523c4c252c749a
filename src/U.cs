/*
 * Gives static shortcuts to the current user's role and id, and queries that list the users in the
 * audit, supporter and xjsupporter roles.
 */
using System.Data;
using DNGCore;

public class U
{
    public static string MyRole
    {
        get
        {
            return UserHelper.MyRole;
        }
    }

    public static string MyId
    {
        get
        {
            return UserHelper.GetUserId.ToString();
        }
    }

    //得到默认的审计员列表


    public static string GetDefaultAuditUids()
    {
        // Builds a ;-terminated list of the uids of all users in the audit role; for example,
        // users 3 and 7 give "3;7;", and no audit users give an empty string.
        string sql = " select  distinct users_users.uid from users_users inner join users_usersinroles on users_users.uid=users_usersinroles.uid \r\nwhere users_usersinroles.rolename='audit'   ";

        DataSet ds = DBHelper.Instance.ExeDataSet(sql);

        string s = "";

        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            s += dr["uid"]?.ToString() + ";";
        }

        return s;
    }

    /// <summary>
    /// Works like GetDefaultAuditUids but collects emails; distinct drops repeated addresses, and a
    /// DBNull email adds a lone ";".
    /// </summary>
    public static string GetDefaultAuditEmails()
    {
        string sql = " select  distinct users_users.email from users_users inner join users_usersinroles on users_users.uid=users_usersinroles.uid \r\nwhere users_usersinroles.rolename='audit'   ";

        DataSet ds = DBHelper.Instance.ExeDataSet(sql);

        string s = "";

        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            s += dr["email"]?.ToString() + ";";
        }

        return s;
    }

    /// <summary>
    /// Not cached: each call queries the database again, unlike GetWxdw.
    /// </summary>
    public static DataSet GetSupporter()
    {
        string sql = " select distinct status,username, users_users.uid, users_users.displayname,tel from users_users inner join users_usersinroles on users_users.uid=users_usersinroles.uid where rolename='supporter'  ";

        DataSet ds = DBHelper.Instance.ExeDataSet(sql);

        return ds;
    }

    /// <summary>
    /// Matches GetSupporter except that it selects users in the xjsupporter role.
    /// </summary>
    public static DataSet GetXjSupporter()
    {
        string sql = " select distinct status,username, users_users.uid, users_users.displayname,tel from users_users inner join users_usersinroles on users_users.uid=users_usersinroles.uid where rolename='xjsupporter'  ";

        DataSet ds = DBHelper.Instance.ExeDataSet(sql);

        return ds;
    }

    /// <summary>
    /// Returns the supporter rows with more columns, ordered by title, and served through Helper's
    /// cache under the key supporter_list rather than queried on every call.
    /// </summary>
    public static DataSet GetWxdw()
    {
        string sql = " select distinct avtor,intro, users_users.uid, title, users_users.displayname,tel, status from users_users inner join users_usersinroles on users_users.uid=users_usersinroles.uid where rolename='supporter' order by title asc  ";

        var ds = Helper.GetCache("supporter_list", sql) as DataSet;

        return ds;
    }
}
