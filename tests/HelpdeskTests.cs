/*
 * Exercises the Helpdesk database tool page, the base64 picture handlers, the bid query fragments,
 * the Portal document handler and the ServiceDesk admin pages through the Browser helper. Where no
 * page writes the needed rows, tests seed or read them directly with psql through Sql. Admin
 * returns both a logged-in Browser and its first page, so later posts carry that page's form state
 * in the same session. The tag G marks every created row, file and name, so assertions can find
 * them. Tests that change a shared setting write the old value back afterwards.
 */
using System.Diagnostics;
using System.Net;
using Xunit;

namespace Tests;

/// <summary>Helpdesk database tools, picture upload and bid query fragments; ServiceDesk administration; Portal documents.</summary>
public class HelpdeskTests
{
    /// <summary>
    /// Ten hex characters of one GUID, computed once for the class, so every test in a run shares
    /// the same tag.
    /// </summary>
    static readonly string G = Guid.NewGuid().ToString("N")[..10];

    /// <summary>Rows no page writes, straight into the PostgreSQL under the stand-in.</summary>
    static string Sql(string sql)
    {
        // Output and errors are redirected so the result can be returned and a failure message
        // shown.
        var psi = new ProcessStartInfo("psql") { RedirectStandardOutput = true, RedirectStandardError = true };
        // ArgumentList passes the SQL as one argument with no shell quoting. -qtAc gives quiet,
        // tuples-only, unaligned output, so a row comes back as values joined by '|' and several
        // rows as separate lines. ON_ERROR_STOP makes a failing statement end with a non-zero exit
        // code.
        foreach (var a in new[] { "-h", "127.0.0.1", "-p", "5433", "-U", "postgres", "-d", "helpdesk", "-v", "ON_ERROR_STOP=1", "-qtAc", sql }) psi.ArgumentList.Add(a);
        using var p = Process.Start(psi);
        var output = p.StandardOutput.ReadToEnd();
        var err = p.StandardError.ReadToEnd();
        p.WaitForExit();
        // A non-zero exit fails the test, with psql's error text as the message.
        Assert.True(p.ExitCode == 0, err);
        // Trimming strips the trailing newline, so a single count compares equal to strings like
        // "0".
        return output.Trim();
    }

    /// <summary>
    /// Logs a new Browser in at the app's login page, then fetches path. Both are returned, so the
    /// caller can post back on that page with the same session.
    /// </summary>
    static async Task<(Browser b, Page page)> Admin(string app, string path)
    {
        var b = new Browser();
        await b.Login("/" + app + "/login.aspx");
        return (b, await b.Get(path));
    }

    static async Task<string> ServerPath(string app)
    {
        var (_, page) = await Admin("ServiceDesk", "/ServiceDesk/Admin/_Default.aspx");
        // Reads the server folder printed in the lb_path label, then resolves the sibling folder
        // named app. For example, /srv/ServiceDesk with Helpdesk gives /srv/Helpdesk/../ reduced
        // to /srv/Helpdesk.
        return Path.GetFullPath(Path.Combine(page.Doc.GetElementById("ctl00_ContentPlaceHolder1_lb_path").TextContent, "..", app));
    }

    [Fact]
    public async Task DbToolEmptiesTheTempFolder()
    {
        var dir = Path.Combine(await ServerPath("Helpdesk"), "temp");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, G + ".txt"), "x");
        var (b, page) = await Admin("Helpdesk", "/Helpdesk/Admin/DB_Tool.aspx");
        // Confirms the file is served before the clear, so the later 404 shows the button removed
        // it and not that it was never reachable.
        Assert.Equal(HttpStatusCode.OK, (await b.Get("/Helpdesk/temp/" + G + ".txt")).Status);
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_clear");
        Assert.Contains("操作成功", page.Html);
        Assert.Equal(HttpStatusCode.NotFound, (await b.Get("/Helpdesk/temp/" + G + ".txt")).Status);
    }

    // 清空数据 empties every table keep_db.txt does not name (the business data); accounts and parameters stay.
    [Fact]
    public async Task DbToolEmptiesTheBusinessDataAndKeepsAccountsAndParameters()
    {
        var t = "zz_scratch_" + G;
        // The scratch table is not named in any keep list, so the delete must empty its two rows.
        Sql($"create table {t} (id int); insert into {t} values (1), (2);");
        try
        {
            await BidB2Tests.NewBid(new Browser(), "清空" + G);
            var (b, page) = await Admin("Helpdesk", "/Helpdesk/Admin/DB_Tool.aspx");
            await b.Post(page, "ctl00$ContentPlaceHolder1$btn_del");
            // Both counts come from one query, so they arrive as "0|0" in psql's unaligned format.
            Assert.Equal("0|0", Sql($"select (select count(*) from {t}), (select count(*) from bid_lists)"));
            Assert.NotEqual("0", Sql("select count(*) from bid_param"));
            page = await new Browser().Login("/Helpdesk/login.aspx");
            // A fresh login that shows no error proves the accounts survived.
            Assert.DoesNotContain("用户名或者密码错误", page.Html);
        }
        finally
        {
            // Drops the scratch table even when an assertion above failed.
            Sql($"drop table {t}");
        }
    }

    [Fact]
    public async Task DbToolBackupWritesADumpIntoDbback()
    {
        var (b, page) = await Admin("Helpdesk", "/Helpdesk/Admin/DB_Tool.aspx");
        // The dump is named after a server time stamp, so the search window starts one second
        // before the click.
        var from = DateTime.Now.AddSeconds(-1);
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_back");
        Assert.Contains("操作成功,请保存数据库", page.Html);
        Page dump = null;
        // Tries each second up to one second after now until a name answers 200. For example, a
        // click at 12:00:05 tries …04.bak, …05.bak and …06.bak. This relies on the server and test
        // clocks agreeing to the second.
        for (var t = from; t <= DateTime.Now.AddSeconds(1) && dump?.Status != HttpStatusCode.OK; t = t.AddSeconds(1))
            dump = await b.Get("/Helpdesk/dbback/" + t.ToString("yyyyMMddHHmmss") + ".bak");
        Assert.Equal(HttpStatusCode.OK, dump.Status);
        Assert.Contains("PostgreSQL database dump", dump.Html);
        Assert.Contains("users_users", dump.Html);
    }

    // 安装数据库 on the running database keeps its data and adds what is missing.
    [Fact]
    public async Task DbToolInstallOnTheRunningDatabaseAddsWhatIsMissing()
    {
        // Removes one view and one city parameter so install has something to restore.
        Sql("drop view v_bid_sln_all; delete from bid_param where types='city' and name='北京';");
        var (b, page) = await Admin("Helpdesk", "/Helpdesk/Admin/DB_Tool.aspx");
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_install");
        Assert.Contains("操作成功", page.Html);
        // "1|1" means each is back exactly once, so install did not add a duplicate.
        Assert.Equal("1|1", Sql("select (select count(*) from pg_views where viewname='v_bid_sln_all'), (select count(*) from bid_param where types='city' and name='北京')"));
        Assert.EndsWith("default.aspx", (await new Browser().Login("/Helpdesk/login.aspx")).Url.AbsolutePath);
    }

    [Fact]
    public async Task DbToolSavesTheAlwaysSentToAddressAndDeletesOldBookings()
    {
        var (b, page) = await Admin("Helpdesk", "/Helpdesk/Admin/DB_Tool.aspx");
        // Keeps the current address, or empty if the field has no value, so it can be written
        // back.
        var old = page.Value("ctl00_ContentPlaceHolder1_txt_alwayto") ?? "";
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_alwayto", new() { ["ctl00$ContentPlaceHolder1$txt_alwayto"] = G + "@example.com" });
        Assert.Contains("操作成功", page.Html);
        page = await b.Get("/Helpdesk/Admin/DB_Tool.aspx");
        Assert.Equal(G + "@example.com", page.Value("ctl00_ContentPlaceHolder1_txt_alwayto"));
        // Restores the shared setting before the booking part.
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_alwayto", new() { ["ctl00$ContentPlaceHolder1$txt_alwayto"] = old });

        // Inserts one booking three years old and one a month old. The RETURNING ids arrive on two
        // lines, older first.
        var ids = Sql("insert into book_booklist (begintime) values (now() - interval '3 years'), (now() - interval '1 month') returning id").Split('\n');
        // With a year count of 2, only the three-year-old booking should be deleted.
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_clear2", new() { ["ctl00$ContentPlaceHolder1$txt_year"] = "2" });
        Assert.Contains("操作成功", page.Html);
        Assert.Equal("0", Sql($"select count(*) from book_booklist where id={ids[0]}"));
        Assert.Equal("1", Sql($"select count(*) from book_booklist where id={ids[1]}"));
    }

    [Theory]
    [InlineData("save.ashx")]
    [InlineData("save_fm.ashx")]
    public async Task Base64PictureIsSavedUnderUploads(string handler)
    {
        var b = new Browser();
        // Sixteen random bytes make a payload that no earlier upload can match.
        var bytes = Guid.NewGuid().ToByteArray();
        var post = new Dictionary<string, string> { ["base64"] = "data:image/jpeg;base64," + Convert.ToBase64String(bytes) };
        var url = (await b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + "/Helpdesk/m/ajax/" + handler) { Content = new FormUrlEncodedContent(post) })).Html;
        // The response body is the saved URL, in a folder named after the current year and month.
        Assert.StartsWith("/Helpdesk/uploads/" + DateTime.Now.ToString("yyyy-MM") + "/", url);
        Assert.Equal(bytes, (await b.Get(url)).Bytes);
        // A base64 value with no comma yields an empty body.
        Assert.Equal("", (await b.Get("/Helpdesk/m/ajax/" + handler + "?base64=nocomma")).Html);
    }

    [Fact]
    public async Task BidQueryFragmentsFilterAndPage()
    {
        // Seeds 21 bids tagged G. Each has maxmoney n (1 to 21) and a bid date n days ahead. Only
        // n=2 has auditstatus -1, and only n=1 has isbid 1.
        Sql($"insert into bid_lists (projname, projtypes, projarea, maxmoney, bidbzjmoney, biddate, process, auditstatus, isbid) select 'bid{G}-' || n, '施工', '浦东新区', n, 1, now() + n * interval '1 day', 1, case n when 2 then -1 else 1 end, case n when 1 then 1 else 0 end from generate_series(1, 21) n");
        var b = new Browser();
        // Builds a fragment URL with every filter set to "all" except types. The key defaults to
        // G, so only the seeded rows match.
        string Q(string page, string status = "all", string money = "all", string key = null, int p = 1) =>
            $"/Helpdesk/helpdesk/ajax/{page}.aspx?types={Uri.EscapeDataString("施工")}&area=all&status={Uri.EscapeDataString(status)}&date=all&money={money}&bzj=all&key={Uri.EscapeDataString(key ?? G)}&currentpage={p}";
        // The 21 matches overflow a 20-row first page.
        Assert.Equal(20, (await b.Get(Q("querydata"))).Doc.QuerySelectorAll("tr").Length);
        // The one row left for page two is suffix -1. The trailing '<' keeps -10 to -19 from
        // matching.
        Assert.Contains("bid" + G + "-1<", (await b.Get(Q("querydata", p: 2))).Html);
        // Money 0-5 keeps maxmoney 1 to 5, which is five rows.
        Assert.Equal(5, (await b.Get(Q("querydata", money: "0-5"))).Doc.QuerySelectorAll("tr").Length);
        var won = (await b.Get(Q("querydata", "已中标"))).Doc.QuerySelectorAll("tr");
        // Only n=1 has isbid 1, so a single row with class bid is expected.
        Assert.Equal("bid", Assert.Single(won).ClassName);
        Assert.Equal("deny", (await b.Get(Q("querydata", "审批拒绝"))).Doc.QuerySelector("tr").ClassName);
        // A key ending in a quote returns no rows rather than an error page.
        Assert.Empty((await b.Get(Q("querydata", key: G + "'"))).Doc.QuerySelectorAll("tr"));
        var pager = (await b.Get(Q("querydata_paging"))).Html;
        // With 21 rows, the pager links to page two.
        Assert.Contains("currentpage=2", pager);
        pager = (await b.Get(Q("querydata_paging", p: 2))).Html;
        // On the last page, the next item is a plain span and not a link.
        Assert.Contains("<li class=pgnext><span >下一页</span></li>", pager);
        // Five rows fit one page, so no pager is written.
        Assert.Equal("", (await b.Get(Q("querydata_paging", money: "0-5"))).Doc.Body.TextContent.Trim());
    }

    [Fact]
    public async Task PortalBinnOpensOrDownloadsAStoredDocument()
    {
        // RETURNING builds "id&guid=…", which is appended straight onto the query string.
        var row = Sql($"insert into edoc_docs (filename, contenttype, length, docs, guid) values ('说明{G}.txt', 'text/plain', 5, 'hello'::bytea, gen_random_uuid()) returning id || '&guid=' || guid");
        using var http = new HttpClient();
        var open = await http.GetAsync(Browser.Root + "/Portal/Portal/Binn.ashx?id=" + row);
        Assert.Equal("hello", await open.Content.ReadAsStringAsync());
        Assert.Equal("inline", open.Content.Headers.ContentDisposition.DispositionType);
        Assert.Contains(Uri.EscapeDataString("说明" + G).ToLower(), open.Content.Headers.ContentDisposition.ToString().ToLower());
        var down = await http.GetAsync(Browser.Root + "/Portal/Portal/Binn.ashx?down=1&id=" + row);
        Assert.Equal("attachment", down.Content.Headers.ContentDisposition.DispositionType);
        // The open and the download each added one click.
        Assert.Equal("2", Sql("select click from edoc_docs where id=" + row.Split('&')[0]));
        // A table name that is not a plain identifier gets an empty reply.
        Assert.Equal("", await http.GetStringAsync(Browser.Root + "/Portal/Portal/Binn.ashx?table=bad-name&id=" + row));
        // The right id with a different guid also gets nothing.
        Assert.Equal("", await http.GetStringAsync(Browser.Root + "/Portal/Portal/Binn.ashx?table=edoc_docs&id=" + row.Split('&')[0] + "&guid=" + Guid.NewGuid()));
    }

    [Fact]
    public async Task ServiceDeskHomeSavesTheCompanyName()
    {
        var (b, page) = await Admin("ServiceDesk", "/ServiceDesk/Admin/_Default.aspx");
        // Keeps the current name so it can be written back.
        var old = page.Value("ctl00_ContentPlaceHolder1_txt_companyname") ?? "";
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_companyname", new() { ["ctl00$ContentPlaceHolder1$txt_companyname"] = "公司" + G });
        Assert.Contains("操作成功", page.Html);
        page = await b.Get("/ServiceDesk/Admin/_Default.aspx");
        Assert.Equal("公司" + G, page.Value("ctl00_ContentPlaceHolder1_txt_companyname"));
        await b.Post(page, "ctl00$ContentPlaceHolder1$btn_companyname", new() { ["ctl00$ContentPlaceHolder1$txt_companyname"] = old });
        // A new Browser that has not logged in is sent to deny.aspx.
        Assert.EndsWith("/ServiceDesk/deny.aspx", (await new Browser().Get("/ServiceDesk/Admin/_Default.aspx")).Url.AbsolutePath);
    }

    [Fact]
    public async Task ServiceDeskUserListSearchesDisablesAndDeletes()
    {
        // Two users in one department, tagged G. The uids come back one per line.
        var ids = Sql($"insert into users_users (username, email, tel, department, isenable) values ('ua{G}', 'a{G}@example.com', '5551', '总经办', 1), ('ub{G}', 'b{G}@example.com', '5552', '总经办', 1) returning uid").Split('\n');
        var (b, page) = await Admin("ServiceDesk", "/ServiceDesk/Admin/UserLists.aspx");
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$lb_search", new() { ["ctl00$ContentPlaceHolder1$txt_username"] = G, ["ctl00$ContentPlaceHolder1$ddl_dept"] = "总经办" });
        // Searching by G and the department finds both users.
        Assert.Equal("2", page.Doc.GetElementById("ctl00_ContentPlaceHolder1_lbl_total").TextContent);
        Assert.Contains("b" + G + "@example.com", page.Text);
        // The enable switch answers with an empty body.
        Assert.Equal("", (await b.Get($"/ServiceDesk/Admin/UserLists.aspx?t=setisenable&isenable=0&uid={ids[0]}")).Html);
        // Clears the name filter and searches by uid, to see the disabled user alone.
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$lb_search", new() { ["ctl00$ContentPlaceHolder1$txt_username"] = "", ["ctl00$ContentPlaceHolder1$txt_id"] = ids[0] });
        Assert.Equal("1", page.Doc.GetElementById("ctl00_ContentPlaceHolder1_lbl_total").TextContent);
        Assert.Contains("禁用", page.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains("ua" + G)).TextContent);
        // The leading "x" is not an id, but both real ids must still be deleted.
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_del", new() { ["hf_ids"] = $"x,{ids[0]},{ids[1]}" });
        Assert.DoesNotContain(G, page.Text);
        Assert.Equal("0", Sql($"select count(*) from users_users where username like '%{G}'"));
    }

    [Fact]
    public async Task ServiceDeskUserIsAddedWithANoticeMailEditedAndDeleted()
    {
        var (b, page) = await Admin("ServiceDesk", "/ServiceDesk/Admin/UserEditUser.aspx");
        // cb_notice asks the page to mail the new user the password.
        var user = new Dictionary<string, string> { ["ctl00$body$username"] = "ed" + G, ["ctl00$body$password"] = "pw" + G, ["ctl00$body$email"] = G + "@example.com", ["ctl00$body$displayname"] = "编辑" + G, ["ctl00$body$cb_notice"] = "on" };
        Assert.Contains("parent.location.href", (await b.Post(page, "ctl00$body$add", user)).Html);
        // The mail log path comes from MAIL_LOG, or else from .run/mail.log four levels above the
        // test binaries.
        var log = File.ReadAllText(Environment.GetEnvironmentVariable("MAIL_LOG") ?? Path.Combine(AppContext.BaseDirectory, "../../../../.run/mail.log"));
        // Searches only from the last message to this address, so an older run's mail cannot
        // satisfy the check.
        Assert.Contains("初始密码为 pw" + G, log[log.LastIndexOf("To: " + G + "@example.com")..]);
        // Posting the same user again is refused.
        Assert.Contains("用户名存在", (await b.Post(page, "ctl00$body$add", user)).Html);

        var uid = Sql($"select uid from users_users where username='ed{G}'");
        page = await b.Get("/ServiceDesk/Admin/UserEditUser.aspx?id=" + uid);
        Assert.Equal("编辑" + G, page.Value("ctl00_body_displayname"));
        // The image value contains quotes that would end a JavaScript string argument.
        await b.Post(page, "ctl00$body$update", new() { ["ctl00$body$displayname"] = "改名" + G, ["ctl00$body$image_small"] = "a');x('" });
        page = await b.Get("/ServiceDesk/Admin/UserEditUser.aspx?id=" + uid);
        Assert.Equal("改名" + G, page.Value("ctl00_body_displayname"));
        // The quote-breaking value must not appear raw inside the ResetImg call.
        Assert.DoesNotContain("ResetImg('a');x('", page.Html);
        page = await b.Post(page, "ctl00$body$del");
        // After the delete, the page shows the add form again.
        Assert.NotNull(page.Doc.GetElementById("ctl00_body_add"));
        Assert.Equal("0", Sql($"select count(*) from users_users where uid={uid}"));
    }

    static void Tick(Page page, string text)
    {
        // Takes the first row whose text contains text. It then sets checked on that row's hf_ids
        // box in the parsed page, which the next post of this page is built from.
        var row = page.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(text));
        row.QuerySelector("input[name=hf_ids]").SetAttribute("checked", "checked");
    }

    [Fact]
    public async Task ServiceDeskRolesAreAddedListedAndDeleted()
    {
        var (b, page) = await Admin("ServiceDesk", "/ServiceDesk/Admin/UserRoles.aspx");
        foreach (var n in new[] { "a", "b" })
            page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_save", new() { ["ctl00$ContentPlaceHolder1$txt_catname"] = "role" + n + G, ["ctl00$ContentPlaceHolder1$txt_roletype"] = "类型" + n });
        Assert.Contains("rolea" + G, page.Text);
        Assert.Contains("类型b", page.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains("roleb" + G)).TextContent);
        Tick(page, "rolea" + G);
        Tick(page, "roleb" + G);
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_del");
        Assert.DoesNotContain(G, page.Text);
    }

    [Fact]
    public async Task ServiceDeskDepartmentsAreAddedReorderedAndDeleted()
    {
        var (b, page) = await Admin("ServiceDesk", "/ServiceDesk/Admin/UserDept.aspx");
        foreach (var n in new[] { "a", "b" })
            page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_save", new() { ["ctl00$ContentPlaceHolder1$txt_catname"] = "dept" + n + G, ["ctl00$ContentPlaceHolder1$txt_orderid"] = n == "a" ? "900" : "901" });
        // Reads the order box value in the row for dept n.
        string Order(Page p, string n) => p.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains("dept" + n + G)).QuerySelector("input[type=text]").GetAttribute("value");
        Assert.Equal("901", Order(page, "b"));
        var boxA = page.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains("depta" + G)).QuerySelector("input[type=text]").GetAttribute("name");
        var boxB = page.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains("deptb" + G)).QuerySelector("input[type=text]").GetAttribute("name");
        // Without a button, __EVENTTARGET triggers the order link. The non-numeric "x" must leave
        // b at 901 while a becomes 902.
        page = await b.Post(page, null, new() { ["__EVENTTARGET"] = "ctl00$ContentPlaceHolder1$lb_update_order", [boxA] = "902", [boxB] = "x" });
        Assert.Equal("902", Order(page, "a"));
        Assert.Equal("901", Order(page, "b"));
        Tick(page, "depta" + G);
        Tick(page, "deptb" + G);
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$btn_del");
        Assert.DoesNotContain(G, page.Text);
    }
}
