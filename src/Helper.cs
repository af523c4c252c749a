/*
 * Shared page utilities: alert scripts, connection strings, reading and writing appSettings, a
 * DataSet cache over DBHelper, mail sending and password hashing. GetWebconfig and UpdateWebconfig
 * share the updated dictionary, so a value written at run time is read back at once, even while
 * WebConfigurationManager still holds the old one. Sendmail picks the transport from
 * isusenetsendmail. Both transports read their settings from ~/app_data/email.xml through
 * ReadConfigXml and ReadConfigValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Microsoft.Exchange.WebServices.Data;

//公共方法：提示、配置、缓存
public class Helper
{
    //页面显示提示框，页面继续执行
    public static void Result(Page page, string msg)
    {
        // Passing true makes the encoder add the surrounding double quotes, so any text, including
        // quotes or line breaks, becomes one valid JavaScript string literal.
        string js = "alert(" + HttpUtility.JavaScriptStringEncode(msg, true) + ");";
        RegisterScript(page, js);
    }

    //提示后刷新：弹出层里刷新父页面并关闭弹出层
    public static void ResultRefresh(Page page, string msg)
    {
        // Inside a layer popup, the parent reloads and all layers close. A page loaded on its own
        // reloads itself.
        string js = "alert(" + HttpUtility.JavaScriptStringEncode(msg, true) + ");"
            + "if (parent != window && parent.layer) { parent.location.href = parent.location.href; parent.layer.closeAll(); }"
            + " else { location.href = location.href; }";
        RegisterScript(page, js);
    }

    private static void RegisterScript(Page page, string js)
    {
        // Each call gets a fresh key, so several messages in one request are all registered rather
        // than later ones being dropped as duplicates.
        string key = "result_" + Guid.NewGuid().ToString("N");
        ScriptManager sm = ScriptManager.GetCurrent(page);
        // During a partial postback, only scripts registered through ScriptManager reach the
        // browser.
        if (sm != null && sm.IsInAsyncPostBack)
        {
            ScriptManager.RegisterStartupScript(page, typeof(Page), key, js, true);
        }
        else
        {
            page.ClientScript.RegisterStartupScript(typeof(Page), key, js, true);
        }
    }

    public static string GetCon()
    {
        return GetCon("connectionString");
    }

    public static string GetCon(string name)
    {
        ConnectionStringSettings cs = WebConfigurationManager.ConnectionStrings[name];
        // A missing connection string gives "" rather than null.
        return cs == null ? "" : cs.ConnectionString;
    }

    //UpdateWebconfig 改过的值（Mono 不重新读取 web.config）
    private static readonly Dictionary<string, string> updated = new Dictionary<string, string>();

    public static string GetWebconfig(string key)
    {
        lock (updated)
        {
            if (updated.ContainsKey(key))
            {
                return updated[key];
            }
        }
        // A key found neither in updated nor in appSettings reads as "".
        return WebConfigurationManager.AppSettings[key] ?? "";
    }

    //添加或修改 web.config 的 appSettings（直接改文件：Mono 的 Configuration.Save 会丢掉 connectionStrings 等配置）。
    //像 Mono 自己保存配置时那样不因这次修改重启应用（重启时正在处理的请求会挂起；之后别处改 web.config 仍会重启），新值记在 updated 里立即生效
    public static void UpdateWebconfig(string key, string value)
    {
        string path = HttpContext.Current.Server.MapPath("~/web.config");
        XmlDocument doc = new XmlDocument();
        doc.PreserveWhitespace = true;
        doc.Load(path);
        XmlElement add = (XmlElement)doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']");
        // Writing the same value again returns without touching the file.
        if (add != null && add.GetAttribute("value") == value)
        {
            return;
        }
        // A key not yet present gets a new add element at the end of appSettings.
        if (add == null)
        {
            add = doc.CreateElement("add");
            add.SetAttribute("key", key);
            doc.SelectSingleNode("/configuration/appSettings").AppendChild(add);
        }
        add.SetAttribute("value", value);
        // The method is non-public and found by reflection. When it is absent, the reload
        // suppression is skipped and the write still goes ahead.
        MethodInfo suppress = typeof(WebConfigurationManager).GetMethod("SuppressAppReload", BindingFlags.NonPublic | BindingFlags.Static);
        if (suppress != null)
        {
            suppress.Invoke(null, new object[] { true });
            // Suppression is switched off again after three seconds on a background task.
            System.Threading.Tasks.Task.Delay(3000).ContinueWith(t => suppress.Invoke(null, new object[] { false }));
        }
        // The document goes to a temporary file first and is then swapped in with File.Replace, so
        // web.config is never left half written.
        string tmp = path + ".tmp";
        File.WriteAllText(tmp, doc.OuterXml);
        File.Replace(tmp, path, null);
        lock (updated)
        {
            // The value is recorded only after the file is replaced, so a failed write leaves the
            // old value visible.
            updated[key] = value;
        }
    }

    public static bool IsUseAd
    {
        get
        {
            // Only the exact string "1" counts as on. A missing key reads as "" and is off.
            return GetWebconfig("isusead") == "1";
        }
    }

    public static bool IsSendmail
    {
        get
        {
            return GetWebconfig("issendmail") == "1";
        }
    }

    //读取 <appsetting><add name="" value=""/></appsetting>
    public static DataSet Readxml(string path)
    {
        DataSet ds = new DataSet();
        ds.ReadXml(HttpContext.Current.Server.MapPath(path));
        return ds;
    }

    public static DataTable ReadConfigXml(string path)
    {
        DataSet ds = Readxml(path);
        // When the XML yields no table, an empty DataTable is returned, so ReadConfigValue still
        // works and returns "".
        return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
    }

    public static object ReadConfigValue(DataTable dt, string name)
    {
        // Returns the value of the first row whose name matches exactly. Without name and value
        // columns, or with no match, the result is "". The return type is object, so callers
        // append "" to get a string.
        if (dt != null && dt.Columns.Contains("name") && dt.Columns.Contains("value"))
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["name"].ToString() == name)
                {
                    return dr["value"].ToString();
                }
            }
        }
        return "";
    }

    public static object GetCache(string key, string sql)
    {
        // Entries are inserted with no expiry and stay until Refresh removes them or the runtime
        // evicts them. Every caller gets the same DataSet object.
        object o = HttpRuntime.Cache[key];
        if (o == null)
        {
            o = DBHelper.Instance.ExeDataSet(sql);
            HttpRuntime.Cache.Insert(key, o);
        }
        return o;
    }

    public static void Refresh()
    {
        // An empty prefix matches every key, so this call clears the whole cache.
        Refresh("");
    }

    //清除以 prefix 开头的缓存
    public static void Refresh(string prefix)
    {
        // Keys are collected first and removed afterwards, so the cache is not changed while it is
        // being enumerated.
        List<string> keys = new List<string>();
        IDictionaryEnumerator en = HttpRuntime.Cache.GetEnumerator();
        while (en.MoveNext())
        {
            string key = en.Key.ToString();
            if (key.StartsWith(prefix))
            {
                keys.Add(key);
            }
        }
        foreach (string key in keys)
        {
            HttpRuntime.Cache.Remove(key);
        }
    }

    public static string GetFullUrl(string url)
    {
        return BidHelper.GetFullUrl(url);
    }

    private static readonly Random rand = new Random();

    public static string GetRand(int n)
    {
        StringBuilder sb = new StringBuilder();
        // Random is not thread-safe, so the shared instance is locked. GetRand(4) gives four
        // digits such as "0731", and n <= 0 gives "".
        lock (rand)
        {
            for (int i = 0; i < n; i++)
            {
                sb.Append(rand.Next(10));
            }
        }
        return sb.ToString();
    }

    //每半小时一项，值为 HH:mm:ss
    public static void FillTimes(DropDownList ddl)
    {
        // Produces 48 items from 00:00 to 23:30. The 13:30 item has text "13:30" and value
        // "13:30:00".
        ddl.Items.Clear();
        for (int m = 0; m < 24 * 60; m += 30)
        {
            DateTime t = DateTime.Today.AddMinutes(m);
            ddl.Items.Add(new ListItem(t.ToString("HH:mm"), t.ToString("HH:mm:ss")));
        }
    }

    //按 isusenetsendmail 选择 SMTP 或 Exchange 发送，alwaysentto 有值时同时发给该地址
    public static void Sendmail(string to, string subject, string body)
    {
        string always = GetWebconfig("alwaysentto");
        if (always != "")
        {
            // With alwaysentto set to b@y, recipient "a@x" becomes "a@x;b@y", and SplitMails later
            // yields both addresses.
            to += ";" + always;
        }
        // Only the exact value "0" selects Exchange. A missing setting or any other value sends
        // through SMTP.
        if (GetWebconfig("isusenetsendmail") == "0")
        {
            SendmailViaEWS(to, subject, body);
        }
        else
        {
            SendmailViaNet(to, subject, body);
        }
    }

    private static string[] SplitMails(string to)
    {
        // Splits on semicolons and commas and drops empty pieces, so "a@x;;b@y," gives two
        // addresses.
        return (to ?? "").Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
    }

    //邮件配置 ~/app_data/email.xml
    public static void SendmailViaNet(string to, string subject, string body)
    {
        DataTable dt = ReadConfigXml("~/app_data/email.xml");
        MailMessage mail = new MailMessage();
        mail.From = new MailAddress(ReadConfigValue(dt, "mail") + "", ReadConfigValue(dt, "friendlyname") + "", Encoding.UTF8);
        foreach (string a in SplitMails(to))
        {
            mail.To.Add(a.Trim());
        }
        mail.Subject = subject;
        mail.SubjectEncoding = Encoding.UTF8;
        mail.Body = body;
        mail.BodyEncoding = Encoding.UTF8;
        mail.IsBodyHtml = true;
        int port;
        // A port value that does not parse as an integer falls back to 25.
        SmtpClient client = new SmtpClient(ReadConfigValue(dt, "smtp") + "", int.TryParse(ReadConfigValue(dt, "port") + "", out port) ? port : 25);
        client.EnableSsl = ReadConfigValue(dt, "isssl") + "" == "1";
        string username = ReadConfigValue(dt, "username") + "";
        // Credentials are set only when a username is configured. Otherwise the client sends
        // without logging in.
        if (username != "")
        {
            client.Credentials = new NetworkCredential(username, ReadConfigValue(dt, "password") + "");
        }
        client.Send(mail);
    }

    public static void SendmailViaEWS(string to, string subject, string body)
    {
        DataTable dt = ReadConfigXml("~/app_data/email.xml");
        ExchangeVersion version;
        // An unset or unrecognised version name falls back to Exchange2010_SP1.
        if (!Enum.TryParse(ReadConfigValue(dt, "ews_exchangeversion") + "", out version))
        {
            version = ExchangeVersion.Exchange2010_SP1;
        }
        ExchangeService service = new ExchangeService(version);
        service.Credentials = new WebCredentials(ReadConfigValue(dt, "ews_username") + "", ReadConfigValue(dt, "ews_password") + "", ReadConfigValue(dt, "ews_domain") + "");
        service.Url = new Uri(ReadConfigValue(dt, "ews_exchangewebservice") + "");
        EmailMessage mail = new EmailMessage(service);
        mail.Subject = subject;
        mail.Body = new MessageBody(BodyType.HTML, body);
        mail.From = new EmailAddress(ReadConfigValue(dt, "ews_mail") + "");
        foreach (string a in SplitMails(to))
        {
            mail.ToRecipients.Add(a.Trim());
        }
        mail.Send();
    }

    //密码加密
    public static string Encrypt(string pwd)
    {
        using (MD5 md5 = MD5.Create())
        {
            // Takes MD5 over the UTF-16 little-endian bytes of the password, hashing null as
            // empty. BitConverter prints the result as 16 upper-case hex pairs joined by hyphens,
            // 47 characters in all.
            return BitConverter.ToString(md5.ComputeHash(Encoding.Unicode.GetBytes(pwd ?? "")));
        }
    }
}

//共享文件以 using DNGCore / DNHelper.Security 引用这些帮助类
namespace DNGCore
{
}

namespace DNHelper.Security
{
}
