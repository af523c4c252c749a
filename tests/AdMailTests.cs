using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Imports from the directory (slapd stand-in), AD-mode login, mail settings and test mails, password reset by mail.</summary>
public class AdMailTests
{
    const string Suffix = "dc=corp,dc=example";
    const string AdPath = "LDAP://127.0.0.1:3389/" + Suffix;
    internal static readonly string Root = FindRoot();
    /// <summary>
    /// psql takes only the port from this string (see Sql); host and user are fixed there.
    /// </summary>
    static readonly string PgConn = Environment.GetEnvironmentVariable("PG_CONN") ?? "Host=127.0.0.1;Port=5433;Username=postgres";

    static string FindRoot()
    {
        // Walks up from the test binary's directory to the first one holding run.sh; every repo
        // path below is joined to it.
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (d != null && !File.Exists(Path.Combine(d.FullName, "run.sh"))) d = d.Parent;
        return d.FullName;
    }

    /// <summary>The last mail the mail stand-ins logged for this address, from its "--- SMTP|EWS" line on.</summary>
    static string Letter(string to)
    {
        var log = File.ReadAllText(Environment.GetEnvironmentVariable("MAIL_LOG") ?? Path.Combine(Root, ".run", "mail.log"));
        // Takes the last mail to this address, starts at the "--- " header line before its To:
        // line and ends at the next "\n--- " or the end of the log, so the result starts with "---
        // SMTP" or "--- EWS".
        var at = log.LastIndexOf("\nTo: " + to);
        Assert.True(at >= 0, "no mail to " + to);
        var end = log.IndexOf("\n--- ", at);
        return log[log.LastIndexOf("--- ", at)..(end < 0 ? log.Length : end)];
    }

    static string Run(string file, string args, string input = null, Dictionary<string, string> env = null)
    {
        var psi = new ProcessStartInfo(file, args) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var kv in env ?? new()) psi.Environment[kv.Key] = kv.Value;
        using var p = Process.Start(psi);
        // Input is written and stdin closed before reading, so tools that read stdin, such as
        // ldapadd, see end of input; stdout is read to the end before stderr.
        p.StandardInput.Write(input ?? "");
        p.StandardInput.Close();
        var output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        Assert.True(p.ExitCode == 0, file + " " + args + ": " + output);
        return output;
    }

    /// <summary>A query's rows as psql prints them, fields split by spaces; on the suite's database unless told.</summary>
    internal static string Sql(string q, string db = "helpdesk") =>
        Run("psql", $"-h 127.0.0.1 -p {Regex.Match(PgConn, @"Port=(\d+)").Groups[1].Value} -U postgres -d {db} -tA -F \" \" -c \"{q}\"").Trim();

    /// <summary>
    /// Binds simply as cn=admin with a fixed password; the LDIF goes in on stdin.
    /// </summary>
    static string Ldap(string tool, string ldif) => Run(tool, $"-x -H ldap://127.0.0.1:3389 -D cn=admin,{Suffix} -w admin123", ldif);

    /// <summary>Adds a person (no mobile) to the directory; returns the account name. Users_Query lists the users of a
    /// department that users_dept holds, so the imports put theirs in the seeded 总经办.</summary>
    static string AddAdUser(string ou, string dept, string mail = null)
    {
        // "u" plus 10 hex digits gives a fresh account per call; the display name 显示+name is what
        // the tests look for in user lists.
        var name = "u" + Guid.NewGuid().ToString("N")[..10];
        Ldap("ldapadd", $"dn: cn={name},ou={ou},{Suffix}\nobjectClass: user\nobjectCategory: person\ndistinguishedName: cn={name},ou={ou},{Suffix}\n" +
            $"cn: {name}\nsn: {name}\nsAMAccountName: {name}\ndisplayName: 显示{name}\ndepartment: {dept}\nmail: {mail ?? name + "@corp.example"}\nuserPassword: ad123456\n");
        return name;
    }

    /// <summary>Repeats a request until the answer holds the text: Mono restarts an app a moment after its web.config
    /// changes, and requests in between see the old settings, fail or hang.</summary>
    internal static async Task<Page> Until(Func<Task<Page>> request, string expected)
    {
        Page page = null;
        // Up to 30 tries, one second apart. Each try may take 20 seconds; a try that times out
        // keeps the previous page. Exceptions are swallowed on tries 0 to 28 and rethrown on the
        // last.
        for (var i = 0; i < 30 && !(page?.Html.Contains(expected) ?? false); i++)
        {
            if (i > 0) await Task.Delay(1000);
            var attempt = request();
            try { page = await Task.WhenAny(attempt, Task.Delay(20000)) == attempt ? await attempt : page; } catch (Exception) when (i < 29) { }
        }
        Assert.Contains(expected, page.Html);
        return page;
    }

    static string NewDept() => "部门" + Guid.NewGuid().ToString("N")[..8];

    static async Task<string> UsersOfDept(string dept) =>
        (await new Browser().Get("/Dotnet/Admin/Users_Query.aspx?t=dept&name=" + Uri.EscapeDataString(dept))).Doc.GetElementById("GridView1")?.TextContent ?? "";

    static async Task<Page> Press(string path, string button, string login = null, Dictionary<string, string> values = null)
    {
        // A fresh Browser each call; it logs in only when a login page is given, then GETs the
        // page and posts the named button.
        var b = new Browser();
        if (login != null) await b.Login(login);
        return await b.Post(await b.Get(path), button, values);
    }

    [Theory]
    [InlineData("/Helpdesk/Admin/UserImportsFromAD.aspx", null)]
    [InlineData("/Dotnet/Admin/AD_Users.aspx", "/Dotnet/login.aspx")]
    public async Task ImportAddsDirectoryUsersAndUpdatesThoseAlreadyThere(string page, string login)
    {
        const string dept = "总经办";
        var name = AddAdUser("Sales", dept);
        // Both import pages must add the new person; 操作成功 is the success text.
        var done = await Press(page, "btn_import", login);
        Assert.Contains("操作成功", done.Html);
        Assert.Contains("显示" + name, await UsersOfDept(dept));

        // After a rename in the directory, a second import must replace the display name rather
        // than add a second row.
        Ldap("ldapmodify", $"dn: cn={name},ou=Sales,{Suffix}\nchangetype: modify\nreplace: displayName\ndisplayName: 改名{name}\n");
        await Press(page, "btn_import", login);
        var users = await UsersOfDept(dept);
        Assert.Contains("改名" + name, users);
        Assert.DoesNotContain("显示" + name, users);
    }

    [Fact]
    public async Task ImportFromTypedPathTestsAnAccountAndAddsNewUsers()
    {
        var b = new Browser();
        await b.Login("/Dotnet/login.aspx");
        var page = await b.Get("/Dotnet/Admin/AD_Users2.aspx");
        // zhangsan is expected to exist in the directory, so the account test succeeds.
        var found = await b.Post(page, "btn_test", new() { ["txt_ad"] = AdPath, ["txt_username"] = "zhangsan" });
        Assert.Contains("恭喜你测试成功", found.Html);
        // Posted from the page just returned, giving only a username that no directory entry has.
        var missing = await b.Post(found, "btn_test", new() { ["txt_username"] = "nobody" + Guid.NewGuid().ToString("N")[..6] });
        Assert.Contains("很遗憾，操作失败", missing.Html);

        var (name, bad) = (AddAdUser("IT", "总经办"), AddAdUser("IT", "总经办"));
        // A 101-character display name makes this one user's import fail; the page reports 1
        // failure while the other user is still added.
        Ldap("ldapmodify", $"dn: cn={bad},ou=IT,{Suffix}\nchangetype: modify\nreplace: displayName\ndisplayName: {new string('x', 101)}\n");
        var done = await b.Post(missing, "btn_imports");
        // The failing entry is removed right after the import so later imports do not hit it.
        Ldap("ldapdelete", $"cn={bad},ou=IT,{Suffix}\n");
        Assert.Contains("操作完成，1 个用户导入失败", done.Html);
        Assert.Contains("显示" + name, await UsersOfDept("总经办"));
    }

    [Fact]
    public async Task DepartmentImportAddsEachDirectoryDepartment()
    {
        var dept = NewDept();
        AddAdUser("IT", dept);
        var done = await Press("/Dotnet/Admin/users_imports_ad_dept.aspx", "btn_import", "/Dotnet/login.aspx");
        Assert.Contains("操作成功", done.Html);
        var list = (await new Browser().Get("/Dotnet/Admin/Users_Query.aspx?t=dept")).Doc.GetElementById("lb_lists").TextContent;
        Assert.Contains(dept, list);
        // 信息部 is expected from the directory's seeded users, besides the newly created department.
        Assert.Contains("信息部", list);
    }

    // The oa sync deletes users and rebuilds users_dept, so it runs against a scratch database of its own.
    [Fact]
    public async Task OaSyncUpdatesUsersRebuildsDepartmentsAndDeletesOthersOnlyWithDel()
    {
        var db = "oa_" + Guid.NewGuid().ToString("N")[..10];
        var ghost = "ghost" + db;
        var script = Path.GetTempFileName();
        // The app's schema script, plus a ghost user the directory lacks and a zhangsan row with
        // old values and the old department 旧部门.
        File.WriteAllText(script, File.ReadAllText(Path.Combine(Root, "src/Helpdesk/app_data/helpdesk.sql")) + "\nGO\n" +
            $"INSERT INTO users_users(username, displayname, department) VALUES('{ghost}', N'旧', N'旧部门')\n" +
            "INSERT INTO users_users(username, displayname, department) VALUES('zhangsan', N'旧', N'旧部门')\nGO\n");
        var standin = Environment.GetEnvironmentVariable("STANDIN") ?? Path.Combine(Root, "stubs/SqlServer/bin/Release/net10.0/SqlServer.dll");
        Run("dotnet", $"{standin} --load {script} {db}", env: new() { ["PG_CONN"] = PgConn });
        string Sql(string q) => AdMailTests.Sql(q, db);

        var config = Path.Combine(Root, "src/oa/web.config");
        var original = File.ReadAllText(config);
        // Points the oa app at the scratch database; the delay gives Mono time to restart the app.
        File.WriteAllText(config, original.Replace("Initial Catalog=helpdesk", "Initial Catalog=" + db));
        try
        {
            await Task.Delay(5000);
            var b = new Browser();
            // from=exe without del: zhangsan is updated, the ghost and 旧部门 stay, and the
            // directory's departments are added.
            var page = await b.Get("/oa/admin/UserTb_ad.aspx?from=exe");
            Assert.Equal("操作成功", page.Doc.GetElementById("lbl_result").TextContent);
            Assert.Equal("张三 信息部", Sql("select displayname, department from users_users where username='zhangsan'"));
            Assert.Equal("1", Sql($"select count(*) from users_users where username='{ghost}'"));
            const string depts = "select string_agg(catname, ',' order by catname) from users_dept where catname in ('信息部', '销售部', '旧部门')";
            Assert.Equal("信息部,旧部门,销售部", Sql(depts));

            // The title is set to the database name, a value unique to this run, so the check
            // below shows the tb_user button synced it.
            Ldap("ldapmodify", $"dn: cn=wangwu,ou=Sales,{Suffix}\nchangetype: modify\nreplace: title\ntitle: {db}\n");
            page = await b.Get("/oa/admin/UserTb_ad.aspx");
            page = await b.Post(page, "tb_user");
            Assert.Equal("", page.Doc.GetElementById("lbl_result").TextContent);
            Assert.Equal(db, Sql("select title from users_users where username='wangwu'"));

            // With del=1 the ghost is deleted and users_dept loses 旧部门. Names starting with u are
            // left out of the list because AddAdUser creates those.
            await b.Get("/oa/admin/UserTb_ad.aspx?from=exe&del=1");
            Assert.Equal("0", Sql($"select count(*) from users_users where username='{ghost}'"));
            Assert.Equal("lisi wangwu zhangsan zhaoliu", Sql("select string_agg(username, ' ' order by username) from users_users where username not like 'u%'"));
            Assert.Equal("信息部,销售部", Sql(depts));
        }
        finally
        {
            File.WriteAllText(config, original);
            File.Delete(script);
            // FORCE ends the app's open connections so the drop does not wait on them.
            AdMailTests.Sql("DROP DATABASE IF EXISTS " + db + " WITH (FORCE)", "postgres");
        }
    }

    // AD mode is switched on in the app's web.config for this test only, so the database login tests keep working.
    [Theory]
    [InlineData("/Helpdesk/login.aspx", "src/Helpdesk/web.config")]
    [InlineData("/Car/Car/login.aspx", "src/Car/web.config")]
    public async Task AdModeLoginChecksTheDirectoryPassword(string login, string webConfig)
    {
        var config = Path.Combine(Root, webConfig);
        var original = File.ReadAllText(config);
        // The app is loaded before its web.config changes, and each change is written once: Mono restarts the app
        // for it, and the requests in between may see the old settings.
        await Until(() => new Browser().Login(login, "admin", "nope"), "用户名或者密码错误");
        File.WriteAllText(config, original.Replace("\"isusead\" value=\"0\"", "\"isusead\" value=\"1\""));
        try
        {
            // 登录失败 only appears once AD mode is active, so this waits out the restart.
            await Until(() => new Browser().Login(login, "lisi", "wrong"), "登录失败");
            var b = new Browser();
            var ok = await b.Login(login, "lisi", "ad123456");
            Assert.EndsWith("default.aspx", ok.Url.AbsolutePath);
            // admin exists only in the database, so AD mode must refuse it.
            var notInDb = await b.Login(login, "admin", "123456");
            Assert.Contains("登录失败", notInDb.Html);
        }
        finally
        {
            File.WriteAllText(config, original);
            // Waits for database mode again so later login tests see the restored settings.
            await Until(() => new Browser().Login(login, "admin", "nope"), "用户名或者密码错误");
        }
    }

    /// <summary>
    /// Per case: login page, settings page, a field only that page has, save button and success
    /// text, test button, recipient box, sent text, mail log header, and the other settings page.
    /// </summary>
    [Theory]
    [InlineData("/Helpdesk/login.aspx", "/Helpdesk/Admin/Config_Email.aspx", "txt_friendlyname", "save", "操作成功", "test", "txt_testemail", "系统已经发送邮件", "--- SMTP", "/Helpdesk/Admin/Config_Email_EWS.aspx")]
    [InlineData("/Appform/login.aspx", "/Appform/Admin/Config_Email_EWS.aspx", "txt_ews_domain", "Button1", "保存成功", "btn_test", "txt_text", "请检查邮箱", "--- EWS", "/Appform/Admin/Config_Email.aspx")]
    public async Task MailSettingsAreSavedTestMailArrivesAndSwitchLinksLeadBothWays(string login, string path, string field, string save, string saved,
        string test, string testBox, string sent, string kind, string other)
    {
        var b = new Browser();
        await b.Login(login);
        var page = await Until(() => b.Get(path), field);
        var old = page.Value(field);
        var value = "v" + Guid.NewGuid().ToString("N")[..8];
        // The field found only on the other settings page, used to detect that the switch arrived
        // there.
        var otherField = field == "txt_ews_domain" ? "txt_friendlyname" : "txt_ews_domain";
        try
        {
            // Saves and reads back through Until, which waits out app restarts.
            await Until(async () => await b.Post(await b.Get(path), save, new() { [field] = value }), saved);
            page = await Until(() => b.Get(path), "value=\"" + value + "\"");

            var to = value + "@example.com";
            Assert.Contains(sent, (await b.Post(page, test, new() { [testBox] = to })).Html);
            // The log header tells which transport sent the mail, SMTP or EWS.
            Assert.StartsWith(kind, Letter(to));

            // An empty expected text accepts any page, so this only retries until the postback
            // succeeds.
            await Until(() => b.PostBack(page, "lb_switch"), "");
            var switched = await Until(() => b.Get(other), otherField);
            Assert.EndsWith(other, switched.Url.AbsolutePath);
            await Until(() => b.PostBack(switched, "lb_switch"), "");
            Assert.EndsWith(path, (await Until(() => b.Get(path), field)).Url.AbsolutePath);
        }
        finally
        {
            // Puts the field's earlier value back even when a step above failed.
            await Until(async () => await b.Post(await Until(() => b.Get(path), field), save, new() { [field] = old }), saved);
        }
    }

    [Fact]
    public async Task PasswordResetMailsALinkThatSetsANewPasswordOnce()
    {
        var mail = "m" + Guid.NewGuid().ToString("N")[..10] + "@corp.example";
        var name = AddAdUser("Sales", NewDept(), mail);
        // The import brings the new person and their mail address into the database so the reset
        // page can find them.
        await Press("/Helpdesk/Admin/UserImportsFromAD.aspx", "btn_import");

        var b = new Browser();
        var sent = await b.Post(await b.Get("/Worklog/getpassword.aspx"), "btn_getpassword", new() { ["myemail"] = mail });
        Assert.Contains("系统已经把账户发送到您的邮件里", sent.Html);
        var letter = Letter(mail);
        Assert.Contains(name, letter);
        // The regex allows the & before code to be written as &amp; in the mail; it is turned back
        // into & before the link is opened.
        var link = new Uri(Regex.Match(letter, @"http://\S+?/Worklog/chagepwd\.aspx\?uid=\d+&(amp;)?code=\w+").Value.Replace("&amp;", "&"));

        var form = await b.Get(link.PathAndQuery);
        Assert.Contains("修改成功", (await b.Post(form, "btn_submit", new() { ["pwd"] = "New#" + name })).Html);
        // The second post of the same form must fail: the link sets a password once.
        Assert.Contains("修改失败", (await b.Post(form, "btn_submit", new() { ["pwd"] = "again" })).Html);
        var home = await new Browser().Login("/Helpdesk/login.aspx", name, "New#" + name);
        Assert.EndsWith("/Helpdesk/default.aspx", home.Url.AbsolutePath);

        var unknown = await b.Post(await b.Get("/Worklog/getpassword.aspx"), "btn_getpassword", new() { ["myemail"] = "no" + mail });
        Assert.Contains("该邮件对应的账户不存在或者系统发生错误", unknown.Html);

        // Eight wrong codes for a random nine-digit uid, each from a fresh Browser with no shared
        // cookies, must end in the repeated-failure message.
        var (guessed, other) = ("", Random.Shared.Next(100000000, 999999999));
        for (var i = 0; i < 8; i++)
        {
            var fresh = new Browser();
            var guess = await fresh.Get(link.AbsolutePath + "?uid=" + other + "&code=bad" + i);
            guessed = (await fresh.Post(guess, "btn_submit", new() { ["pwd"] = "x" })).Html;
        }
        Assert.Contains("你多次修改失败", guessed);
    }
}
