/*
 * Handles sign-in and sign-out, adding, editing and deleting users, role assignment, password
 * reset and the department dropdown, against the users_users, users_usersinroles, users_roles and
 * users_dept tables. Both login paths end in SignIn, which writes the forms-authentication cookie
 * carrying the uid and a separate userinfo cookie with the URL-encoded display name and avatar
 * that UserHelper.GetUserName reads back. Passwords pass through Helper.Encrypt before they are
 * stored or compared, so login matches on the encrypted value. Password reset takes two steps:
 * SendCode stores a random code in resetcode and mails it, and GetPwd accepts that code once,
 * clearing the column in the same update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;

//用户管理：登录、注销、用户、角色、部门
public class UsersHelper
{
    //成功返回 uid，失败返回 0
    public static int Login(string username, string password)
    {
        // Username and encrypted password are matched in SQL, so no row means the name or the
        // password is wrong.
        string sql = " select uid, displayname, avtor, isenable from users_users where username=@username and password=@password ";
        SqlParameter[] parms = {
            new SqlParameter("@username", username),
            new SqlParameter("@password", Helper.Encrypt(password))
        };
        DataTable dt = DBHelper.Instance.ExeDataSet(sql, parms).Tables[0];
        if (dt.Rows.Count == 0)
        {
            return 0;
        }
        DataRow dr = dt.Rows[0];
        // Lowercasing lets both a numeric 0 and a boolean that prints as "False" count as a
        // disabled account.
        string isenable = dr["isenable"].ToString().ToLower();
        if (isenable == "0" || isenable == "false")
        {
            return 0;
        }
        return SignIn(dr);
    }

    //AD 验证通过后：取本地用户（没有则新建），写登录 cookie
    public static int LoginAd(string username)
    {
        string sql = " select uid, displayname, avtor from users_users where username=@username ";
        DataTable dt = DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@username", username) }).Tables[0];
        if (dt.Rows.Count == 0)
        {
            // A first-time directory user gets a local row whose display name is the user name;
            // the same batch selects the row again by scope_identity(), so SignIn receives the new
            // uid.
            sql = " insert into users_users(username,displayname,isenable) values(@username,@username,1); select uid, displayname, avtor from users_users where uid=scope_identity() ";
            dt = DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@username", username) }).Tables[0];
        }
        return SignIn(dt.Rows[0]);
    }

    private static int SignIn(DataRow dr)
    {
        int uid = Convert.ToInt32(dr["uid"]);
        // Passing false makes the authentication cookie non-persistent, so it lasts only for the
        // browser session.
        FormsAuthentication.SetAuthCookie(uid.ToString(), false);
        SetUserInfo(uid, dr["displayname"] + "", dr["avtor"] + "");
        return uid;
    }

    private static void SetUserInfo(int uid, string displayname, string avtor)
    {
        HttpCookie c = new HttpCookie("userinfo");
        // The path matches the forms cookie path, so both cookies reach the same pages and Logout
        // can overwrite this one; the values are URL-encoded here and decoded in
        // UserHelper.GetUserName.
        c.Path = FormsAuthentication.FormsCookiePath;
        c.Values["userid"] = uid.ToString();
        c.Values["displayname"] = HttpUtility.UrlEncode(displayname);
        c.Values["avtor"] = HttpUtility.UrlEncode(avtor);
        HttpContext.Current.Response.Cookies.Add(c);
    }

    public static void Logout()
    {
        HttpContext ctx = HttpContext.Current;
        FormsAuthentication.SignOut();
        // Sending userinfo again with an expiry in the past makes the browser drop it; the path
        // must equal the one set in SetUserInfo so the right cookie is replaced.
        HttpCookie c = new HttpCookie("userinfo");
        c.Path = FormsAuthentication.FormsCookiePath;
        c.Expires = DateTime.Now.AddDays(-1);
        ctx.Response.Cookies.Add(c);
        // Session is null when the current handler has no session state, so it is checked before
        // Abandon.
        if (ctx.Session != null)
        {
            ctx.Session.Abandon();
        }
    }

    public static DataTable GetUserInfoById(int uid)
    {
        string sql = " select * from users_users where uid=@uid ";
        return DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@uid", uid) }).Tables[0];
    }

    //用户名已存在返回 0，否则返回新 uid
    public static int AddUser(string username, string password, string displayname, string office, string fax, string tel, string email, string department, string avtor, string sex, string title, string staffcode, string intro, string mobile, string extra)
    {
        // A count above zero means the name is taken; 0 is returned then, so callers can tell this
        // case from a new uid.
        object n = DBHelper.Instance.ExeScalar(" select count(*) from users_users where username=@username ", new SqlParameter[] { new SqlParameter("@username", username) });
        if (Convert.ToInt32(n) > 0)
        {
            return 0;
        }
        // The batch ends with select scope_identity(), the identity made by this insert, which
        // ExeScalar returns as a decimal and Convert.ToInt32 narrows to int.
        string sql = @" insert into users_users(username,password,displayname,office,fax,tel,email,department,avtor,sex,title,staffcode,intro,mobile,isenable)
                        values(@username,@password,@displayname,@office,@fax,@tel,@email,@department,@avtor,@sex,@title,@staffcode,@intro,@mobile,1); select scope_identity(); ";
        SqlParameter[] parms = {
            new SqlParameter("@username", username),
            new SqlParameter("@password", Helper.Encrypt(password)),
            new SqlParameter("@displayname", displayname),
            new SqlParameter("@office", office),
            new SqlParameter("@fax", fax),
            new SqlParameter("@tel", tel),
            new SqlParameter("@email", email),
            new SqlParameter("@department", department),
            new SqlParameter("@avtor", avtor),
            new SqlParameter("@sex", sex),
            new SqlParameter("@title", title),
            new SqlParameter("@staffcode", staffcode),
            new SqlParameter("@intro", intro),
            new SqlParameter("@mobile", mobile)
        };
        return Convert.ToInt32(DBHelper.Instance.ExeScalar(sql, parms));
    }

    //密码为空时不修改密码
    public static void UpdateUser(int uid, string username, string password, string email, string department, string displayname, string tel, string fax, string office, string title, string staffcode, string avtor, string sex, string intro, string mobile, string extra)
    {
        // The password assignment is appended only when a new password is given, so an empty
        // password leaves the stored value unchanged; the username is not updated.
        string sql = @" update users_users set email=@email,department=@department,displayname=@displayname,tel=@tel,fax=@fax,office=@office,
                        title=@title,staffcode=@staffcode,avtor=@avtor,sex=@sex,intro=@intro,mobile=@mobile"
                        + (string.IsNullOrEmpty(password) ? "" : ",password=@password") + " where uid=@uid ";
        List<SqlParameter> parms = new List<SqlParameter> {
            new SqlParameter("@uid", uid),
            new SqlParameter("@email", email),
            new SqlParameter("@department", department),
            new SqlParameter("@displayname", displayname),
            new SqlParameter("@tel", tel),
            new SqlParameter("@fax", fax),
            new SqlParameter("@office", office),
            new SqlParameter("@title", title),
            new SqlParameter("@staffcode", staffcode),
            new SqlParameter("@avtor", avtor),
            new SqlParameter("@sex", sex),
            new SqlParameter("@intro", intro),
            new SqlParameter("@mobile", mobile)
        };
        if (!string.IsNullOrEmpty(password))
        {
            parms.Add(new SqlParameter("@password", Helper.Encrypt(password)));
        }
        DBHelper.Instance.ExeNonquery(sql, parms.ToArray());
        // When users edit their own record, the userinfo cookie is rewritten so the header shows
        // the new display name without a new sign-in.
        if (uid == UserHelper.GetUserId)
        {
            SetUserInfo(uid, displayname, avtor);
        }
    }

    public static void DeleteUser(int uid)
    {
        // Role links are deleted first, in the same batch, so no users_usersinroles rows are left
        // pointing at the removed user.
        string sql = " delete from users_usersinroles where uid=@uid; delete from users_users where uid=@uid ";
        DBHelper.Instance.ExeNonquery(sql, new SqlParameter[] { new SqlParameter("@uid", uid) });
    }

    public static void UpdateUserRoles(int uid, string[] roles)
    {
        // Roles are replaced as a whole: old links are deleted, then one insert runs per entry,
        // each with its own parameter @r0, @r1 and so on. For example, roles {"a","b"} give 3
        // parameters and two inserts, and an empty array just clears the user's roles.
        string sql = " delete from users_usersinroles where uid=@uid; ";
        SqlParameter[] parms = new SqlParameter[roles.Length + 1];
        parms[0] = new SqlParameter("@uid", uid);
        for (int i = 0; i < roles.Length; i++)
        {
            sql += " insert into users_usersinroles(uid,rolename) values(@uid,@r" + i + "); ";
            parms[i + 1] = new SqlParameter("@r" + i, roles[i]);
        }
        DBHelper.Instance.ExeNonquery(sql, parms);
    }

    //以 ; 分隔的角色名
    public static string GetUserRolesString(int uid)
    {
        string sql = " select rolename from users_usersinroles where uid=@uid ";
        DataTable dt = DBHelper.Instance.ExeDataSet(sql, new SqlParameter[] { new SqlParameter("@uid", uid) }).Tables[0];
        string s = "";
        foreach (DataRow dr in dt.Rows)
        {
            // Each role is followed by ';', so roles admin and editor give "admin;editor;" with a
            // trailing separator that readers must skip, as UserHelper.IsInRole does.
            s += dr["rolename"] + ";";
        }
        return s;
    }

    //找回密码：按邮件找到账户，生成验证码，发送修改密码的链接
    public static bool SendCode(string email)
    {
        try
        {
            // If several accounts share the email, only the first returned row gets a code.
            DataTable dt = DBHelper.Instance.ExeDataSet(" select uid, username from users_users where email=@email ", new SqlParameter[] { new SqlParameter("@email", email) }).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            string uid = dt.Rows[0]["uid"].ToString();
            // The "N" format gives 32 hex digits without hyphens, so the code can go into the
            // query string as is.
            string code = Guid.NewGuid().ToString("N");
            // The new code overwrites any earlier one, so only the most recently mailed link
            // works.
            DBHelper.Instance.ExeNonquery(" update users_users set resetcode=@code where uid=@uid ", new SqlParameter[] { new SqlParameter("@code", code), new SqlParameter("@uid", int.Parse(uid)) });
            string url = Helper.GetFullUrl("chagepwd.aspx?uid=" + uid + "&code=" + code);
            Helper.Sendmail(email, "找回密码", "您的账户用户名为 " + dt.Rows[0]["username"] + "，验证码为 " + code + "<br><br>请打开 <a href=" + url + ">" + url + "</a> 设置新密码");
            return true;
        }
        catch
        {
            // Any failure, in the database or in sending mail, returns false, the same result as
            // an unknown email.
            return false;
        }
    }

    //验证码正确则设置新密码，验证码只能用一次
    public static bool GetPwd(int uid, string code, string pwd)
    {
        // An empty code is refused before the database is touched.
        if (string.IsNullOrEmpty(code))
        {
            return false;
        }
        // The update matches on both uid and resetcode and sets resetcode to null in the same
        // statement, so a code works once; a second try affects no rows and returns false.
        string sql = " update users_users set password=@password, resetcode=null where uid=@uid and resetcode=@code ";
        SqlParameter[] parms = {
            new SqlParameter("@password", Helper.Encrypt(pwd)),
            new SqlParameter("@uid", uid),
            new SqlParameter("@code", code)
        };
        return DBHelper.Instance.ExeNonquery(sql, parms) > 0;
    }

    public static DataTable GetAllRoles()
    {
        return DBHelper.Instance.ExeDataSet(" select id, rolename from users_roles order by rolename asc ").Tables[0];
    }

    //部门下拉框，文本和值都是部门名称
    public static void BindDept(DropDownList ddl, bool addAll)
    {
        // Text and value are both catname, so the selected value is the department name itself,
        // not an id.
        ddl.DataSource = DBHelper.Instance.ExeDataSet(" select catname from users_dept order by orderid asc ").Tables[0];
        ddl.DataTextField = "catname";
        ddl.DataValueField = "catname";
        ddl.DataBind();
        if (addAll)
        {
            // The extra first item, with an empty value, is inserted after DataBind so that
            // binding doesn't clear it.
            ddl.Items.Insert(0, new ListItem("全部", ""));
        }
    }
}
