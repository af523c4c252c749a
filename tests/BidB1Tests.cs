/*
 * Integration tests that drive the bid web app over HTTP through the shared Browser helper and
 * check the pages it renders. Most tests log in as admin and create bids through the same JSON
 * handler the new-bid form posts to, marking some of them won. They then post WebForms search
 * buttons and read the rows of the #list table that contain a key unique to the test. That random
 * key keeps rows left by other tests or earlier runs out of the counts. A few tests read the
 * database through AdMailTests.Sql or log into the edoc app to upload documents.
 */
using System.IO.Compression;
using System.Net;
using System.Text.Json;
using Xunit;

namespace Tests;

/// <summary>bid part B1: won projects, attachments, save handlers, contracts, bond list, master.</summary>
public class BidB1Tests
{
    /// <summary>
    /// Path prefix that Get, Set and Sln put in front of every relative page path.
    /// </summary>
    const string P = "/bid/bid/";
    /// <summary>
    /// First 8 hex characters of a fresh GUID; appended to names so Rows can filter on text that
    /// only this run produced.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8];
    /// <summary>
    /// Builds the posted name of a server control under the master page's body placeholder, e.g.
    /// N("projname") gives "ctl00$body$projname".
    /// </summary>
    static string N(string id) => "ctl00$body$" + id;
    /// <summary>
    /// Matches on an id suffix ([id$=...]) because server controls render with prefixed client ids;
    /// yields the trimmed text, or null when nothing matches.
    /// </summary>
    static string Text(Page p, string id) => p.Doc.QuerySelector($"[id$='{id}']")?.TextContent.Trim();
    /// <summary>
    /// Keeps only the #list rows whose text contains key, so header rows and rows from other tests
    /// drop out.
    /// </summary>
    static string[] Rows(Page p, string key) => p.Doc.QuerySelectorAll("#list tr").Select(r => r.TextContent.Trim()).Where(t => t.Contains(key)).ToArray();
    /// <summary>
    /// Assert.Single throws unless exactly one row is left, then that row must contain name.
    /// </summary>
    static void One(string[] rows, string name) => Assert.Contains(name, Assert.Single(rows));
    static Task<Page> Get(Browser b, string path) => b.Get(P + path);
    /// <summary>
    /// Inline column edit: the column goes in t, and the value is put into the URL exactly as the
    /// caller passes it.
    /// </summary>
    static Task<Page> Set(Browser b, int id, string col, string v) => Get(b, $"ajax_sln/bid_bzj_isbid.ashx?t={col}&id={id}&value={v}");
    /// <summary>
    /// q is appended after pid without escaping, so callers pass ready-made query pairs such as
    /// "t=status&amp;field=...&amp;value=...".
    /// </summary>
    static Task<Page> Sln(Browser b, int pid, string q) => Get(b, $"ajax_sln/sln_status.aspx?pid={pid}&{q}");

    /// <summary>
    /// Each call returns a new Browser logged in as user, admin when no user is given.
    /// </summary>
    static async Task<Browser> Login(string user = "admin")
    {
        var b = new Browser();
        await b.Login("/bid/login.aspx", user);
        return b;
    }

    /// <summary>
    /// f is a flat list of control id and value pairs, so the step is 2 and an odd count would
    /// index past the end. The page is fetched first so the post carries its form state, then the
    /// named button is posted.
    /// </summary>
    static async Task<string[]> Find(Browser b, string page, string button, string key, params string[] f)
    {
        var v = new Dictionary<string, string>();
        for (int i = 0; i < f.Length; i += 2) v[N(f[i])] = f[i + 1];
        return Rows(await b.Post(await Get(b, page), N(button), v), key);
    }

    /// <summary>
    /// An empty id posts t=add, anything else t=edit. The handler receives the object serialized as
    /// JSON in obj1 together with the id, and answers with the new id or an error text in the body.
    /// </summary>
    static Task<Page> Save(Browser b, string handler, Dictionary<string, string> obj, string id = "") =>
        b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + P + "ajax/" + handler + (id == "" ? "?t=add" : "?t=edit"))
        { Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["obj1"] = JsonSerializer.Serialize(obj), ["id"] = id }) });

    // a bid saved as the new-bid form posts it; won: marked through setProjStatus
    static async Task<int> Bid(Browser b, string name, bool won = false, string projmgr = "")
    {
        // Every key gets the N prefix and an empty value. The bid date is set a month ahead, so
        // the bid is still open.
        var o = new[] { "projtypes", "bidmethod", "bidcompany", "pcontactname" }.ToDictionary(N, k => "");
        o[N("projmgr")] = projmgr;
        (o[N("projname")], o[N("city")], o[N("biddate")]) = (name, "上海", $"{DateTime.Today.AddMonths(1):yyyy-MM-dd}");
        // The handler's body is the new id; int.Parse throws if it answers anything else.
        var id = int.Parse((await Save(b, "Bid_Handler.ashx", o)).Html);
        // Won is set afterwards through setProjStatus with isbid=1, on top of the plain save.
        if (won) await Get(b, $"ajax/setProjStatus.aspx?id={id}&isbid=1");
        return id;
    }

    /// <summary>
    /// Adds the milestone through its form, then finds its id in the Gantt JSON by name. First
    /// throws if the name is missing and takes the earliest entry when names repeat.
    /// </summary>
    static async Task<int> Milestone(Browser b, int pid, string name)
    {
        await b.Post(await Get(b, $"Add_milestone.aspx?pid={pid}"), "btn_add", new() { ["txt_milestone"] = name });
        return JsonDocument.Parse((await Get(b, $"ajax_sln/GanttData.aspx?pid={pid}")).Html).RootElement.EnumerateArray()
            .First(e => e.GetProperty("pName").GetString() == name).GetProperty("pID").GetInt32();
    }

    /// <summary>
    /// Adds one task under milestone mid with fixed 2030 dates and the color blue. Later assertions
    /// look for these dates and for the "gtaskblue" class.
    /// </summary>
    static async Task Target(Browser b, int pid, int mid) => await b.Post(await Get(b, $"Add_target.aspx?pid={pid}&mid={mid}"), "btn_add",
        new() { ["txt_target"] = "任务", ["txt_color"] = "blue", ["txt_planstartdate"] = "2030-01-02", ["txt_planenddate"] = "2030-02-03" });

    /// <summary>
    /// Three bids share the key, but only the two marked won appear in SlnList. Bid 甲 gets two
    /// flags, which show as two icons in its row.
    /// </summary>
    [Fact]
    public async Task WonProjectChecklistFiltersByDocumentAndExports()
    {
        var b = await Login();
        var key = "清单" + U();
        int a = await Bid(b, key + "甲", true);
        await Bid(b, key + "乙", true);
        await Bid(b, key + "丙");
        await Sln(b, a, "t=status&field=is_contract_get&value=true");
        await Sln(b, a, "t=status&field=is_jgpic_get&value=1");
        var page = await b.Post(await Get(b, "SlnList.aspx"), N("Button3"), new() { [N("txt_projname")] = key });
        Assert.Equal(2, Rows(page, key).Length);
        Assert.Equal(2, page.Doc.QuerySelectorAll("#list tr").First(r => r.TextContent.Contains(key + "甲")).QuerySelectorAll("img").Length);
        // "$4" addresses the fifth item of the checkbox list (the index counts from zero); posting
        // it with the value is_contract_get ticks that filter.
        page = await b.Post(page, N("Button3"), new() { [N("cbl_types") + "$4"] = "is_contract_get" });
        One(Rows(page, key), key + "甲");
        // Posting the export button leads to a generated file under /bid/temp.
        var xlsx = await b.Post(page, N("rpt_export"));
        Assert.Matches(@"^/bid/temp/.+\.xlsx$", xlsx.Url.AbsolutePath);
        // An xlsx file is a zip archive; sharedStrings.xml holds the cell texts, so column header,
        // project name and tick mark can be matched in one string.
        using var zip = new ZipArchive(new MemoryStream(xlsx.Bytes));
        Assert.Matches($"施工合同.*{key}甲.*√", new StreamReader(zip.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd());
    }

    /// <summary>
    /// Both bids get bidprice 1, and only 乙 gets remainprice 1. The search then filters on the
    /// lower bound of the remaining amount.
    /// </summary>
    [Fact]
    public async Task PaymentAnalysisShowsThePaidShareWithinTheRemainingRange()
    {
        var b = await Login();
        var key = "分析" + U();
        int a = await Bid(b, key + "甲", true), c = await Bid(b, key + "乙", true);
        foreach (var id in new[] { a, c }) await Sln(b, id, "t=status&field=bidprice&value=1");
        await Sln(b, c, "t=status&field=remainprice&value=1");
        // A non-numeric lower bound "x" leaves the range unapplied, so both rows come back, 乙
        // first. The row text runs the cells together, which is why the assertion checks the
        // trailing cells as one string.
        var rows = await Find(b, "Sln_Analysis.aspx", "btn_Search", key, "txt_projname", key, "txt_remain1", "x");
        Assert.Equal((2, true, true), (rows.Length, rows[0].EndsWith("乙110%"), rows[1].EndsWith("甲10100%")));
        // With a lower bound of 0.5 only 乙, whose remainprice is 1, stays in the list.
        One(await Find(b, "Sln_Analysis.aspx", "btn_Search", key, "txt_projname", key, "txt_remain1", "0.5"), key + "乙");
    }

    /// <summary>
    /// 阶段二 is added first and has no task; 阶段一 gets the task from Target.
    /// </summary>
    [Fact]
    public async Task PlanOverviewShowsMilestonesWithTheirTaskDatesAndStatus()
    {
        var b = await Login();
        var key = "计划" + U();
        int id = await Bid(b, key, true);
        await Milestone(b, id, "阶段二");
        await Target(b, id, await Milestone(b, id, "阶段一"));
        await Sln(b, id, "t=slnstatus&status_name=" + Uri.EscapeDataString("施工中"));
        var row = Assert.Single(await Find(b, "Sln_Plan.aspx", "btn_search", key, "txt_projname", key));
        // Newlines are replaced so "." in the pattern can span the row's cells. 阶段二 shows " ~"
        // with no dates, and 阶段一 shows its task's planned range.
        Assert.Matches("施工中.*阶段二 ~.*阶段一 2030-01-02~2030-02-03", row.Replace("\n", " "));
    }

    /// <summary>
    /// Two won bids at 40 and 80 percent; bid 甲 gets two logs in order, so "新日志" is the newest.
    /// </summary>
    [Fact]
    public async Task TimelineShowsTheNewestLogWithinThePercentRange()
    {
        var b = await Login();
        var key = "时间" + U();
        int a = await Bid(b, key + "甲", true), c = await Bid(b, key + "乙", true);
        await Get(b, $"ajax/setProjStatus.aspx?t=sln&id={a}&isbid=40");
        await Get(b, $"ajax/setProjStatus.aspx?t=sln&id={c}&isbid=80");
        foreach (var note in new[] { "旧日志", "新日志" }) await b.Post(await Get(b, $"Add_Log.aspx?pid={a}&t=pop"), "btn_save", new() { ["txt_note"] = note });
        // The range 30 to 50 keeps only the bid at 40, shown as "40.00%" followed by its newest
        // log.
        Assert.EndsWith("40.00%新日志", Assert.Single(await Find(b, "Timeline.aspx", "btn_search", key, "txt_projname", key, "txt_per1", "30", "txt_per2", "50")));
        // A non-numeric lower bound disables the percent filter, so both rows come back.
        Assert.Equal(2, (await Find(b, "Timeline.aspx", "btn_search", key, "txt_projname", key, "txt_per1", "x")).Length);
    }

    /// <summary>
    /// A random large pid is used so that it is unlikely to match an existing project.
    /// </summary>
    [Fact]
    public async Task AddFilePageCarriesTheProjectAndItsFolder()
    {
        var b = await Login();
        var pid = Random.Shared.Next(100000000, int.MaxValue).ToString();
        var page = await Get(b, "add_file.aspx?pid=" + pid);
        // The page echoes the pid into both the pid and treeid fields.
        Assert.Equal((pid, pid), (page.Value("pid"), page.Value("treeid")));
        // A non-numeric pid gives an empty body.
        Assert.Equal("", (await Get(b, "add_file.aspx?pid=x")).Html);
    }

    [Fact]
    public async Task AttachmentsAreUploadedListedAndRemoved()
    {
        var b = await Login();
        int id = await Bid(b, "附件" + U());
        // Posts one file in field f with the given name; t="&t=img" makes the page accept images
        // only.
        async Task<Page> Upload(string t, string name) =>
            await b.Post(await Get(b, $"addattach.aspx?id={id}{t}"), "btn_upload", null, new() { ["f"] = (name, "内容"u8.ToArray()) });
        // Each link becomes "text href", so Split(' ')[1] below yields the stored path.
        async Task<string[]> Links(string t) => (await Get(b, $"atta.aspx?id={id}{t}")).Doc.QuerySelectorAll("#lbl_atta a").Select(a => a.TextContent + " " + a.GetAttribute("href")).ToArray();
        Assert.Contains("操作成功", (await Upload("", "a.txt")).Html);
        // A name with markup checks that file names are listed as text.
        await Upload("", "<i>b.txt");
        Assert.Contains("附件必须是图片格式", (await Upload("&t=img", "c.txt")).Html);
        var links = await Links("");
        Assert.Equal(2, links.Length);
        // links[0] is taken to be a.txt, the first upload, and is removed by its stored file name.
        await Get(b, $"ajax_bid/atta_remove.aspx?id={id}&filename={Uri.EscapeDataString(links[0].Split(' ')[1])}");
        // The remaining link's text still shows the literal "<i>", so the name was rendered as
        // text.
        Assert.StartsWith("<i>b.txt /bid/uploads/", Assert.Single(await Links("")));
    }

    [Fact]
    public async Task BidNoteIsUpdatedAndAFailedEditAnswersTheError()
    {
        var b = await Login();
        int id = await Bid(b, "备注" + U());
        // The note is updated through a GET with sid and note; the bid2 details page shows it.
        await Get(b, $"ajax/Bid_Handler.ashx?t=updatenote&sid={id}&note={Uri.EscapeDataString("下周开标")}");
        Assert.Equal("下周开标", Text(await b.Get($"/bid/bid2/details.aspx?id={id}"), "note"));
        // An edit with the non-numeric id "x" answers with the message text of a FormatException
        // instead of an id.
        Assert.Equal("Input string was not in a correct format.", (await Save(b, "Bid_Handler.ashx", new(), "x")).Html);
    }

    // contract_new's form as its save script posts it
    static async Task<string> Contract(Browser b, string id, params string[] f)
    {
        // With an id the edit form is loaded, so saving carries the values it already holds.
        var page = await Get(b, "contract_new.aspx" + (id == "" ? "" : "?id=" + id));
        // Collects every non-radio input and textarea in #pnl by name, taking its value attribute
        // or else its text. ToDictionary throws on repeated names, and radio choices such as the
        // contract type come only from f.
        var o = page.Doc.QuerySelectorAll("#pnl input:not([type=radio]),#pnl textarea").ToDictionary(e => e.GetAttribute("name"), e => e.GetAttribute("value") ?? e.TextContent);
        // Caller pairs override form values under the N-prefixed name.
        for (int i = 0; i < f.Length; i += 2) o[N(f[i])] = f[i + 1];
        return (await Save(b, "Contract_Handler.ashx", o, id)).Html;
    }

    [Fact]
    public async Task ContractIsCreatedEditedThroughTheLinqModelAndShown()
    {
        var b = await Login();
        var page = await Get(b, "contract_new.aspx");
        // Defaults of a new form: a 36-character GUID with hyphens, today's date and the
        // operator's display name.
        Assert.Equal((36, $"{DateTime.Today:yyyy-MM-dd}", "管理员"), (page.Value("guid").Length, page.Value("sign_date"), page.Value("opname")));
        Assert.Contains("施工合同", page.Doc.QuerySelectorAll("input[name=contract_types2]").Select(r => r.GetAttribute("value")));
        var id = await Contract(b, "", "contract_types", "施工合同", "contract_money", "1234.5", "sign_date", "2024-01-02");
        // An edit answers with the same id it was given.
        Assert.Equal(id, await Contract(b, id, "contract_name", "合同乙"));
        page = await Get(b, "contract_detail.aspx?id=" + id);
        // Detail formats the money with two decimals and the sign date with a time; the unset
        // expiry is empty.
        Assert.Equal(("合同乙", "施工合同", "1234.50", "2024-01-02 00:00", ""), (Text(page, "contract_name"), Text(page, "contract_types"), Text(page, "contract_money"), Text(page, "sign_date"), Text(page, "contract_expire")));
        Assert.Equal("Input string was not in a correct format.", (await Save(b, "Contract_Handler.ashx", new(), "x")).Html);
        // A contract saved with an empty sign date reopens with no value attribute, so Value
        // returns null.
        var undated = await Contract(b, "", "sign_date", "");
        Assert.Null((await Get(b, "contract_new.aspx?id=" + undated)).Value("sign_date"));
        Assert.Equal(undated, await Contract(b, undated, "contract_name", "合同丙"));
        // opdate must be set both on the dated contract and on the undated one after its edit.
        Assert.Equal("0", AdMailTests.Sql($"select count(*) from sln_contract where id in ({id}, {undated}) and opdate is null"));
        var (pid, guid) = (Random.Shared.Next(100000000, int.MaxValue).ToString(), (await Get(b, "contract_new.aspx")).Value("guid"));
        // The contract is tied to a random pid and to a guid taken from a fresh form.
        await Contract(b, "", "pid", pid, "guid", guid);
        // The file is uploaded through the mould app's handler by a Browser that has not logged
        // in, keyed by the contract's guid and t=sln_contract.
        await EdocTests.Upload(new Browser(), "/mould/mould/ajax/_uploadFile.ashx", "<i>c.xlsx", "x"u8.ToArray(), ("guid", guid), ("t", "sln_contract"));
        Assert.Contains("原始上传：<i>c.xlsx", (await Get(b, "sln_details_contract.aspx?pid=" + pid)).Text);
    }

    // A new bid's bond starts unpaid, so the 未交 filter finds it; saved without sign-up dates it opens with empty boxes
    // and saves again.
    [Fact]
    public async Task NewBidIsListedAsBondUnpaidAndSavesAgainWithoutDates()
    {
        var b = await Login();
        var key = "未交" + U();
        // Both sign-up dates are posted empty through BidTests.SaveBid.
        var id = (await BidTests.SaveBid(b, "", new() { ["projname"] = key, ["startdate"] = "", ["enddate"] = "" })).Html;
        var page = await Get(b, "Bid_New.aspx?id=" + id);
        // Concatenating the two values checks that both are empty at once.
        Assert.Equal("", page.Value("startdate") + page.Value("enddate"));
        Assert.Equal(id, (await BidTests.SaveBid(b, id, new() { ["projname"] = key + "乙" })).Html);
        // A postback with __EVENTTARGET set to ddl_bzj and the value "0" selects the 未交 filter.
        page = await b.Post(await Get(b, "bid_bzj.aspx"), null, new() { ["__EVENTTARGET"] = N("ddl_bzj"), [N("ddl_bzj")] = "0" });
        One(Rows(page, key), key + "乙");
    }

    [Fact]
    public async Task ContractListSearchesAndDeletesTheTickedContracts()
    {
        var b = await Login();
        var key = "合同" + U();
        var first = await Contract(b, "", "projname", key + "甲");
        await Contract(b, "", "projname", key + "乙");
        Assert.Equal(2, (await Find(b, "contract_lists.aspx", "lb_search", key, "txt_key", key)).Length);
        // The non-numeric entry in the id list still lets the valid id that follows it be deleted.
        await Get(b, $"contract_lists.aspx?t=del&ids=x,{first}");
        One(await Find(b, "contract_lists.aspx", "lb_search", key, "txt_key", key), key + "乙");
    }

    [Fact]
    public async Task PaymentsAreSavedListedAndDeleted()
    {
        var b = await Login();
        var pid = Random.Shared.Next(100000000, int.MaxValue).ToString();
        // Every call gets a fresh guid; pid is random so no other payment shares it.
        Dictionary<string, string> Pay(string money, string purpose) => new() { [N("pid")] = pid, [N("guid")] = $"{Guid.NewGuid()}", [N("realmoney")] = money, [N("paypurpose")] = purpose };
        var id = (await Save(b, "Pay_Handler.ashx", Pay("300", "预付款"))).Html;
        // Editing answers with the same id and stores the new amount and purpose.
        Assert.Equal(id, (await Save(b, "Pay_Handler.ashx", Pay("350", "进度款<i>"), id)).Html);
        Assert.Equal("0", AdMailTests.Sql($"select count(*) from sln_pay where id={id} and opdate is null"));
        // The summary HTML-encodes the purpose and shows the amount with two decimals, followed by
        // ";".
        Assert.Equal("进度款&lt;i&gt;<br>350.00;", (await Get(b, "ajax_sln/sln_pay.ashx?pid=" + pid)).Html);
        await b.Post(await Get(b, "Add_pay.aspx?pid=" + pid), "btn_add", new() { ["paymoney"] = "1234" });
        // The values are sorted because the assertion does not depend on their order; "1,234" is
        // the 1234 added through Add_pay.
        Assert.Equal(new[] { "", "0", "1,234" }, (await Get(b, "ajax_sln/sln_pay.aspx?pid=" + pid)).Html.Split(';').Order());
        await Get(b, "ajax_bid/bid_op.aspx?t=delpay&id=" + id);
        // After the delete only the empty summary is left.
        Assert.Equal("<br>;", (await Get(b, "ajax_sln/sln_pay.ashx?pid=" + pid)).Html);
    }

    [Fact]
    public async Task DocumentsAreDeletedSoftOrHardOnlyForAUser()
    {
        var (b, edoc) = (await Login(), new Browser());
        int bid = await Bid(b, "文档" + U());
        await edoc.Login("/edoc/login.aspx");
        // Uploads through the edoc app logged in separately and returns the guid it answers with.
        async Task<string> Upload(string name) => JsonDocument.Parse((await edoc.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + $"/edoc/edoc/_upload_file.aspx?id=1&projid={bid}")
        { Content = new MultipartFormDataContent { { new ByteArrayContent("x"u8.ToArray()), "file", name } } })).Html).RootElement.GetProperty("guid").GetString();
        async Task<string> Files() => (await b.Get($"/bid/bid2/details.aspx?id={bid}")).Html;
        // The file names only mark which endpoint each guid is sent to: soft.txt goes to the .aspx
        // one, hard.txt to the .ashx one.
        var q = new[] { "aspx?guid=" + await Upload("soft.txt"), "ashx?guid=" + await Upload("hard.txt") };
        // Deletes sent by a Browser that has not logged in leave both files listed.
        foreach (var x in q) await new Browser().Get(P + "ajax/delete_hard." + x);
        Assert.Matches("soft.txt.*hard.txt", await Files());
        // The same deletes sent by the logged-in admin remove both.
        foreach (var x in q) await Get(b, "ajax/delete_hard." + x);
        Assert.DoesNotMatch("soft.txt|hard.txt", await Files());
    }

    /// <summary>
    /// Joins each element's "value" in the order the JSON lists them.
    /// </summary>
    static async Task<string> Gantt(Browser b, string q) => string.Join(",",
        JsonDocument.Parse((await Get(b, "ajax_sln/GanttData.ashx?" + q)).Html).RootElement.EnumerateArray().Select(e => e.GetProperty("value").GetString()));

    [Fact]
    public async Task GanttDataListsMilestonesWithTheirTasksAndKeepsTheirOrder()
    {
        var b = await Login();
        int pid = await Bid(b, "甘特" + U(), true), m1 = await Milestone(b, pid, "阶段一"), m2 = await Milestone(b, pid, "阶段二");
        await Target(b, pid, m1);
        // The task is the only entry whose pMile is 0.
        var task = JsonDocument.Parse((await Get(b, $"ajax_sln/GanttData.aspx?pid={pid}")).Html).RootElement.EnumerateArray().Single(e => e.GetProperty("pMile").GetInt32() == 0);
        // The parent is milestone m1, the start is the planned start, and the color class is
        // "gtask" followed by the color.
        Assert.Equal((m1, "2030-01-02", "gtaskblue"), (task.GetProperty("pParent").GetInt32(), task.GetProperty("pStart").GetString(), task.GetProperty("pColor").GetString()));
        Assert.Equal("阶段一,任务,阶段二", await Gantt(b, $"pid={pid}&year=2030"));
        // For 2031 the 2030 task drops out, while both milestones are still listed.
        Assert.Equal("阶段一,阶段二", await Gantt(b, $"pid={pid}&year=2031"));
        // ids and indexs are parallel lists split on ";" with a trailing separator. m2 gets 1 and
        // m1 gets 2, so 阶段二 comes first, and the task stays after its milestone.
        await Get(b, $"ajax_sln/sln_order.aspx?ids={m2};{m1};&indexs=1;2;");
        Assert.Equal("阶段二,阶段一,任务", await Gantt(b, $"pid={pid}&year=2030"));
        // Without trailing separators and with indexes 0 and 9, m1 comes before m2 again.
        await Get(b, $"ajax_sln/sln_order.aspx?ids={m1};{m2}&indexs=0;9");
        Assert.Equal("阶段一,任务,阶段二", await Gantt(b, $"pid={pid}&year=2030"));
    }

    [Fact]
    public async Task WonFlagPutsABidAmongTheWonBidsWhoseCountersFollowTheStatus()
    {
        var b = await Login();
        var key = "中标" + U();
        // Only 甲 has the key as its project manager, so the manager search below can find only it.
        int a = await Bid(b, key + "甲", projmgr: key), c = await Bid(b, key + "乙");
        // The total is read before the changes, so only the difference is checked.
        var total = int.Parse(Text(await Get(b, "bided_lists.aspx"), "lbl_total"));
        foreach (var id in new[] { a, c }) await Get(b, $"ajax/setProjStatus.aspx?id={id}&isbid=1");
        // 乙 is switched back off, so the total rises by one, not two.
        await Get(b, $"ajax/setProjStatus.aspx?id={c}&isbid=0");
        await Set(b, a, "bidstatus", "已中标");
        One(await Find(b, "bided_lists.aspx", "lb_search", key, "txt_projmgr", key), key + "甲");
        Assert.Equal(total + 1, int.Parse(Text(await Get(b, "bided_lists.aspx"), "lbl_total")));
    }

    [Fact]
    public async Task BulkOperationsSetBondFlagsWinsAndDelete()
    {
        var b = await Login();
        var key = "批量" + U();
        int a = await Bid(b, key + "甲"), c = await Bid(b, key + "乙");
        // The id parameter takes a comma-separated list: both bonds are marked given, only 乙's is
        // marked returned, and only 甲 is won.
        await Get(b, $"ajax_bid/bid_op.aspx?t=isbzjgive&status=1&id={a},{c}");
        await Get(b, $"ajax_bid/bid_op.aspx?t=isbzjreturn&status=1&id={c}");
        await Get(b, $"ajax_bid/bid_op.aspx?t=isbid&status=1&id={a}");
        // With bond given and returned both set to 1, only 乙 is left.
        One(Rows(await b.Post(await Get(b, "bid_bzj.aspx"), null, new() { ["__EVENTTARGET"] = N("ddl_isth"), [N("ddl_bzj")] = "1", [N("ddl_isth")] = "1" }), key), key + "乙");
        One(await Find(b, "bided_lists.aspx", "lb_search", key, "txt_projname", key), key + "甲");
        await Get(b, $"ajax_bid/bid_op.aspx?t=del&id={a},{c}");
        // The delete removes both, so the bid list search finds none.
        Assert.Empty(await Find(b, "bid_lists.aspx", "lb_search", key, "txt_key", key));
    }

    [Fact]
    public async Task BondListEditsAFlagInlineAndFiltersByIt()
    {
        var b = await Login();
        var key = "保证金" + U();
        int a = await Bid(b, key + "甲");
        await Bid(b, key + "乙");
        // The inline flag edit through bid_bzj answers with an empty body.
        Assert.Equal("", (await Get(b, $"bid_bzj.aspx?t=is_bzj_return&value=1&id={a}")).Html);
        var page = await Get(b, "bid_bzj.aspx");
        Assert.Equal(2, Rows(page, key).Length);
        // The returned filter set to 1 keeps only 甲, whose flag was just set.
        One(Rows(await b.Post(page, null, new() { ["__EVENTTARGET"] = N("ddl_isth"), [N("ddl_isth")] = "1" }), key), key + "甲");
        // An unknown column name "is-bzj" gives a page without #list rows.
        Assert.Empty((await Get(b, $"bid_bzj.aspx?t=is-bzj&value=1&id={a}")).Doc.QuerySelectorAll("#list tr"));
    }

    [Fact]
    public async Task BidDetailShowsTheColumnsSetByNameAndRemovesALogRow()
    {
        var b = await Login();
        // A name with markup checks that the detail shows it as text.
        var name = "<i>详情</i>" + U();
        int id = await Bid(b, name);
        // The detail below still shows the original name, so the assertion expects this projname
        // call to leave the name as it was.
        await Set(b, id, "projname", "改名");
        await Set(b, id, "bidstatus", "未中标");
        await Sln(b, id, "t=status&field=is_bzj_return&value=true");
        var page = await Get(b, $"bid_detail.aspx?id={id}");
        Assert.Equal((name, "未中标", "上海", $"{DateTime.Today.AddMonths(1):yyyy-MM-dd}", "1"), (Text(page, "projname"), Text(page, "bidstatus"), Text(page, "city"), Text(page, "dt_biddate"), Text(page, "is_bzj_return")));
        Assert.Contains("新建项目", Text(page, "log"));
        // The removal link of the first log row is followed as given.
        await Get(b, page.Doc.QuerySelector("#log a").GetAttribute("href"));
        Assert.Empty((await Get(b, $"bid_detail.aspx?id={id}")).Doc.QuerySelectorAll("#log tr"));
        // With pid given twice, 0 and "x", the status page still answers 200.
        Assert.Equal(HttpStatusCode.OK, (await Sln(b, 0, "pid=x&t=progress&value=1")).Status);
    }

    [Fact]
    public async Task BidListSearchesByKeyOrIdAndDeletesTheTickedBids()
    {
        var b = await Login();
        var key = "投标" + U();
        int a = await Bid(b, key + "甲"), c = await Bid(b, key + "乙");
        // A null bidcompany is written directly so the search must still list a row that has the
        // column empty.
        AdMailTests.Sql($"update bid_lists set bidcompany=null where id={c}");
        Assert.Equal(2, (await Find(b, "bid_lists.aspx", "lb_search", key, "txt_key", key)).Length);
        // Adding the id narrows the key search to the one bid.
        One(await Find(b, "bid_lists.aspx", "lb_search", key, "txt_key", key, "txt_id", $"{c}"), key + "乙");
        // The non-numeric entry does not stop the deletion of 甲.
        await Get(b, $"bid_lists.aspx?t=del&ids=x,{a}");
        One(await Find(b, "bid_lists.aspx", "lb_search", key, "txt_key", key), key + "乙");
    }

    [Fact]
    public async Task BidStatusIsChangedWithTheUnbidReason()
    {
        var b = await Login();
        int id = await Bid(b, "状态" + U());
        var page = await Get(b, $"bid_status_change.aspx?id={id}");
        // The change page offers "价格偏高" as a reason.
        Assert.Contains("价格偏高", page.Text);
        page = await b.Post(page, N("btn_save"), new() { [N("ddl_bidstatus")] = "未中标", [N("txt_reason")] = "价格偏高", [N("txt_unbidcompany")] = "乙公司" });
        Assert.Contains("parent.layer.msg('保存成功')", page.Html);
        page = await Get(b, $"bid_status_change.aspx?id={id}");
        // After reopening, the selected option, the reason and the company come back as saved.
        Assert.Equal(("未中标", "价格偏高", "乙公司"), (page.Doc.QuerySelector("option[selected]").TextContent, page.Value("txt_reason"), page.Doc.QuerySelector("[id$=txt_unbidcompany]").GetAttribute("value")));
    }

    [Fact]
    public async Task MasterSendsVisitorsToLoginAndShowsTheUserAndAdminLinks()
    {
        // A Browser that has not logged in ends on the login page.
        Assert.EndsWith("/bid/login.aspx", (await new Browser().Get(P + "bided_lists.aspx")).Url.AbsolutePath);
        var user = "u" + U();
        // The new user's display name contains markup, and the user is in a role without admin
        // rights.
        await DotnetTests.UserInRole(user, "市场部", "<i>显示</i>" + user);
        var text = (await Get(await Login(user), "bided_lists.aspx")).Text;
        // The name is shown as literal text, and the 参数设置 link is absent for this user.
        Assert.Equal((true, false), (text.Contains("<i>显示</i>" + user), text.Contains("参数设置")));
        var b = await Login();
        var page = await Get(b, "bided_lists.aspx");
        Assert.Contains("参数设置", page.Text);
        // The 退出 link's href is resolved against the page URL before it is requested.
        await b.Get(new Uri(page.Url, page.Doc.QuerySelectorAll("a").First(a => a.TextContent == "退出").GetAttribute("href")).AbsolutePath);
        Assert.EndsWith("/bid/login.aspx", (await Get(b, "bided_lists.aspx")).Url.AbsolutePath);
    }
}
