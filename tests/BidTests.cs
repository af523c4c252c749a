/*
 * Integration tests that drive the bid pages of the web app over HTTP through a Browser helper, as
 * admin or as two approvers created for this run, posting forms the way the pages would. SaveBid
 * posts Bid_New's field values as JSON to the handler, and NewBid reads the new id from the
 * handler's reply. Submit picks approvers on NextStep, Audit logs in as one user and records a
 * decision, and Waiting reads that user's pending list. Names get a random suffix from U, and plan
 * tests use a random pid, so each test's searches match only its own rows.
 */
using System.IO.Compression;
using System.Net;
using System.Text.Json;
using Xunit;

namespace Tests;

/// <summary>bid part A: bids and their approval, lists, parameters, plan items, payments, report.</summary>
public class BidTests
{
    /// <summary>
    /// Plan ends in "pid=", so callers append the project id directly, as Plan + pid.
    /// </summary>
    const string P = "/bid/bid/", Plan = "/bid/pln/Pln_Details_Plan.aspx?pid=";
    /// <summary>
    /// Supplies the random project ids of the plan tests and the far-future date of the report
    /// test.
    /// </summary>
    static readonly Random rnd = new();
    /// <summary>
    /// The first 8 hex digits of a new GUID, such as "3f2a9c1b", so a key like "提交3f2a9c1b" matches
    /// only the rows made by one test.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8];
    // the approvers of this run, made through Dotnet's user pages: their usernames and the option texts NextStep shows
    static readonly string Sc = "sc" + U(), Zjl = "zjl" + U(), SC = "市场部-市场" + Sc, ZJL = "总经办-总经理'" + Zjl;
    /// <summary>
    /// Through ??=, the first caller of Approvers starts both UserInRole calls and every later
    /// caller awaits the same task. If that task faults, it stays cached, and every later Submit
    /// rethrows the same error.
    /// </summary>
    static Task approvers;
    static Task Approvers() => approvers ??= Task.WhenAll(DotnetTests.UserInRole(Sc, "市场部", "市场" + Sc, "市场调研"),
        DotnetTests.UserInRole(Zjl, "总经办", "总经理'" + Zjl, "总经理"));
    /// <summary>
    /// Yields null when no element has the id. A missing element then fails the Assert.Equal, or
    /// throws on StartsWith, rather than passing as empty text.
    /// </summary>
    static string Text(Page p, string id) => p.Doc.GetElementById(id)?.TextContent.Trim();

    /// <summary>
    /// Each call makes a new Browser, so Audit and Waiting act in a session of their own.
    /// </summary>
    static async Task<Browser> Login(string user = "admin")
    {
        var b = new Browser();
        await b.Login("/bid/login.aspx", user);
        return b;
    }

    // Bid_New's form as its save script posts it to ajax/Bid_Handler.ashx
    internal static async Task<Page> SaveBid(Browser b, string id, Dictionary<string, string> set)
    {
        // Opens the form for the id ("" for a new bid) so that the post carries every current
        // value, not only the ones being changed.
        var page = await b.Get(P + "Bid_New.aspx?id=" + id);
        // Keys each input and select inside pnl_rotate by its name. A select sends its option
        // marked selected, or else its first option, as a browser would. A missing value becomes
        // "". Two fields with the same name would make ToDictionary throw.
        var o = page.Doc.GetElementById("pnl_rotate").QuerySelectorAll("input,select").ToDictionary(e => e.GetAttribute("name"),
            e => (e.LocalName == "select" ? e.QuerySelector("option[selected]") ?? e.QuerySelector("option") : e)?.GetAttribute("value") ?? "");
        // Keys in set are short names, prefixed to match the server field names: "projname"
        // becomes "ctl00$body$projname". A key that is not on the form is added.
        foreach (var kv in set) o["ctl00$body$" + kv.Key] = kv.Value;
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["obj1"] = JsonSerializer.Serialize(o), ["id"] = id });
        // The handler's reply body is what NewBid and the edit test read as the bid id.
        return await b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + P + "ajax/Bid_Handler.ashx?t=" + (id == "" ? "add" : "edit")) { Content = form });
    }

    /// <summary>
    /// The bid date defaults to one month ahead, formatted yyyy-MM-dd. int.Parse throws if the
    /// handler answers with anything but a number, so a failed save stops the test here.
    /// </summary>
    static async Task<int> NewBid(Browser b, string name, DateTime? biddate = null) =>
        int.Parse((await SaveBid(b, "", new() { ["projname"] = name, ["biddate"] = $"{biddate ?? DateTime.Today.AddMonths(1):yyyy-MM-dd}" })).Html);

    /// <summary>
    /// Posts back with __EVENTTARGET set to a link button's name. The ticked ids go comma-joined in
    /// hf_ids, as "12,13", and key filters the list by project name.
    /// </summary>
    static async Task<Page> BidMgr(Browser b, string button, string key, params int[] ids) =>
        await b.Post(await b.Get(P + "BidMgr.aspx"), null, new() { ["__EVENTTARGET"] = button, ["__EVENTARGUMENT"] = "", ["hf_ids"] = string.Join(",", ids), ["txt_projname"] = key });

    // NextStep with the approvers picked by their option text ("" = none)
    static async Task<Page> Submit(Browser b, int id, string sc = "", string zjl = "")
    {
        // The approver accounts must exist before NextStep can list them as options.
        await Approvers();
        var page = await b.Get(P + $"NextStep.aspx?id={id}");
        // "" maps to "0", so that step has no approver. Otherwise the option whose text equals the
        // given text exactly is taken, and First throws if no option matches.
        string Pick(string ddl, string text) => text == "" ? "0" : page.Doc.QuerySelectorAll($"#{ddl} option").First(o => o.TextContent == text).GetAttribute("value");
        return await b.Post(page, "btn_submit", new() { ["ddl_sc"] = Pick("ddl_sc", sc), ["ddl_zjl"] = Pick("ddl_zjl", zjl) });
    }

    /// <summary>
    /// The tests pass "1" to approve and "-1" to refuse.
    /// </summary>
    static async Task<Page> Audit(string user, int id, string status, string note)
    {
        var b = await Login(user);
        return await b.Post(await b.Get(P + $"Auditing.aspx?id={id}"), "btnSubmit", new() { ["ddl_auditstatus"] = status, ["txt_note"] = note });
    }

    /// <summary>
    /// Takes the whole text of form1, so callers can only check for substrings.
    /// </summary>
    static async Task<string> Waiting(string user) => Text(await (await Login(user)).Get(P + "AuditingList.aspx"), "form1");

    [Fact]
    public async Task NextStepSendsTheBidToTheFirstChosenApproverOrApprovesIt()
    {
        var b = await Login();
        var key = "提交" + U();
        Assert.EndsWith("/BidList.aspx", (await Submit(b, await NewBid(b, key + "甲"))).Url.AbsolutePath);
        await Submit(b, await NewBid(b, key + "乙"), SC, ZJL);
        var rows = (await b.Post(await b.Get(P + "BidList.aspx"), "search", new() { ["txt_projname"] = key })).Doc.QuerySelectorAll("#list tr");
        Assert.Contains("已同意", rows.First(r => r.TextContent.Contains(key + "甲")).TextContent);
        Assert.Contains("审批中", rows.First(r => r.TextContent.Contains(key + "乙")).TextContent);
        // With both approvers chosen, the bid waits only for Sc. Zjl does not see it until Sc
        // approves.
        Assert.Contains(key + "乙", await Waiting(Sc));
        Assert.DoesNotContain(key, await Waiting(Zjl));
        // Id 0 still ends on BidList.
        Assert.EndsWith("/BidList.aspx", (await Submit(b, 0)).Url.AbsolutePath);
    }

    [Fact]
    public async Task ApprovalsMoveAlongTheChainUntilApprovedOrRefused()
    {
        var b = await Login();
        var key = "审批" + U();
        int ok = await NewBid(b, key + "甲"), no = await NewBid(b, key + "乙");
        foreach (var id in new[] { ok, no }) await Submit(b, id, SC, ZJL);
        // Sc's approval reply carries the bid's id quoted after "_a_".
        Assert.Contains($"'_a_{ok}'", (await Audit(Sc, ok, "1", "可以")).Html);
        await Audit(Sc, no, "1", "");
        // admin is not in this bid's chain. The asserts below show that its refusal leaves the bid
        // "审批中", with Sc's note kept.
        await Audit("admin", ok, "-1", "");
        var page = await b.Get($"/bid/bid2/details.aspx?id={ok}");
        // Sc's note is stored as the decision mark, then the note text, then Sc's option label.
        Assert.Equal(("审批中", true), (Text(page, "lbl_process"), Text(page, "lbl_notesc").StartsWith("【同意】 可以市场" + Sc)));
        await Audit(Zjl, ok, "1", "");
        // Zjl refuses the second bid after Sc approved it, so the refusal comes from the last
        // step.
        await Audit(Zjl, no, "-1", "不行");
        Assert.Equal("审批通过", Text(await b.Get($"/bid/bid2/details.aspx?id={ok}"), "lbl_process"));
        page = await b.Get($"/bid/bid2/details.aspx?id={no}");
        Assert.Equal(("审批拒绝", true), (Text(page, "lbl_process"), Text(page, "lbl_notezjl").StartsWith("【拒绝】 不行")));
        Assert.DoesNotContain(key, await Waiting(Zjl));
    }

    [Fact]
    public async Task MyApprovalsListsTheBidsWaitingForMe()
    {
        var b = await Login();
        var key = "待办" + U();
        foreach (var n in new[] { "甲", "乙" }) await Submit(b, await NewBid(b, key + n), SC);
        // Splitting on key counts how often it occurs: two bids give three pieces, so Length - 1
        // is 2.
        Assert.Equal(2, (await Waiting(Sc)).Split(key).Length - 1);
        Assert.DoesNotContain(key, await Waiting("admin"));
    }

    [Fact]
    public async Task BoardChangesStatusesOfTheTickedBidsAndTotalsThem()
    {
        var b = await Login();
        var key = "看板" + U();
        var ids = new[] { await NewBid(b, key + "甲"), await NewBid(b, key + "乙") };
        // No approvers are chosen, so both bids are approved at once and appear on the board.
        foreach (var id in ids) await Submit(b, id);
        // Only the first bid is ticked, giving totals 2 overall, 1 marked and 1 still waiting.
        var page = await BidMgr(b, "lb_bid_bid", key, ids[0]);
        Assert.Equal(("2", "1", "1"), (Text(page, "lbl_totalcount"), Text(page, "lbl_bidcount"), Text(page, "lbl_waitbidcount")));
        page = await BidMgr(b, "lb_bzj", key, ids);
        // Skip(1) passes over the header row. After lb_bzj on both ids, the seventh cell of every
        // row reads "1".
        Assert.All(page.Doc.QuerySelectorAll("#list tr").Skip(1), r => Assert.Equal("1", r.Children[6].TextContent));
        // lb_del on the second id removes it from the board, leaving a total of 1.
        Assert.Equal("1", Text(await BidMgr(b, "lb_del", key, ids[1]), "lbl_totalcount"));
        Assert.Equal("0", Text(await b.Post(await b.Get(P + "BidMgr.aspx"), "Button1", new() { ["txt_id"] = "甲" }), "lbl_totalcount"));
    }

    [Fact]
    public async Task BidIsCreatedAndEditedThroughTheLinqModel()
    {
        var b = await Login();
        var name = "新建" + U();
        var id = (await NewBid(b, name)).ToString();
        Assert.Equal(name, (await b.Get(P + "Bid_New.aspx?id=" + id)).Value("projname"));
        // An edit answers with the same id that it saved.
        Assert.Equal(id, (await SaveBid(b, id, new() { ["projname"] = name + "改", ["days"] = "45" })).Html);
        var edit = await b.Get(P + "Bid_New.aspx?id=" + id);
        Assert.Equal((name + "改", "45"), (edit.Value("projname"), edit.Value("days")));
    }

    [Fact]
    public async Task BidListFiltersExportsAndDeletes()
    {
        var b = await Login();
        var key = "列表" + U();
        var first = await NewBid(b, key + "甲");
        await NewBid(b, key + "乙");
        var page = await b.Post(await b.Get(P + "BidList.aspx"), "search", new() { ["txt_projname"] = key });
        Assert.Equal("2", Text(page, "lbl_total"));
        var xlsx = await b.Post(page, "btn_export");
        // The export is an xlsx, which is a zip archive. Its text cells sit in
        // xl/sharedStrings.xml, where the header comes first and the later bid precedes the
        // earlier one.
        using (var zip = new ZipArchive(new MemoryStream(xlsx.Bytes)))
            Assert.Matches($"项目名称.*{key}乙.*{key}甲", new StreamReader(zip.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd());
        var del = P + "BidList.aspx?t=del&id=" + first;
        // A GET to the delete link does not remove the bid.
        await b.Get(del);
        await new Browser().Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + del));
        Assert.Equal("2", Text(await b.Post(await b.Get(P + "BidList.aspx"), "search", new() { ["txt_projname"] = key }), "lbl_total"));
        // The same POST from the logged-in session deletes the bid, leaving one row, and that row
        // is not the first bid.
        await b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + del));
        page = await b.Post(await b.Get(P + "BidList.aspx"), "search", new() { ["txt_projname"] = key });
        Assert.Equal(("1", false), (Text(page, "lbl_total"), page.Html.Contains(key + "甲")));
    }

    [Fact]
    public async Task ProcessLogShowsEachBidsLatestStep()
    {
        var b = await Login();
        var key = "进度" + U();
        await NewBid(b, key + "甲");
        await NewBid(b, key + "乙");
        // Only rows that carry this test's key are counted, so other bids in the log do not affect
        // the result.
        var rows = (await b.Get(P + "BidProcessLog.aspx")).Doc.QuerySelectorAll("#list tr").Where(r => r.TextContent.Contains(key)).ToList();
        Assert.Equal(2, rows.Count(r => r.TextContent.Contains("新建项目")));
    }

    [Fact]
    public async Task ReportCountsBidsAndWinsInTheRange()
    {
        var b = await Login();
        // A day between 2100 and 2899, with the day of month at most 28 so that the date is valid
        // in every month. The range then holds only this test's two bids.
        var day = new DateTime(2100 + rnd.Next(800), 1 + rnd.Next(12), 1 + rnd.Next(28));
        // Only the first bid is marked through the board; the empty key leaves the list
        // unfiltered.
        await BidMgr(b, "lb_bid_bid", "", await NewBid(b, "统计" + U(), day));
        await NewBid(b, "统计" + U(), day);
        var d = $"{day:yyyy-MM-dd}";
        var page = await b.Post(await b.Get(P + "Rpt_bid.aspx"), "btn_search", new() { ["txt_dt1"] = d, ["txt_dt2"] = d });
        // 1 marked out of 2 in the range gives "50.00%".
        Assert.Equal(("2", "1", "50.00%"), (Text(page, "lbl_total"), Text(page, "lbl_bid"), Text(page, "lbl_rate")));
    }

    [Fact]
    public async Task ParameterAddedIsOfferedByTheBidForms()
    {
        var b = await Login();
        var name = "类型" + U();
        // txt_add is the button that adds the name typed into txt_cat.
        var page = await b.Post(await b.Get(P + "Bid_Para.aspx?types=bidtypes"), "txt_add", new() { ["txt_cat"] = name });
        Assert.Contains(name, Text(page, "GridView1"));
        Assert.Contains(name, Text(await b.Get(P + "BidList.aspx"), "ddl_projtypes"));
        Assert.Contains(name, (await b.Get(P + "Filter.aspx")).Text);
        // An empty name is rejected with a message, not added.
        Assert.Contains("名称不能够为空", (await b.Post(page, "txt_add", new() { ["txt_cat"] = "" })).Html);
        // the grid's rename and delete reach the forms at once
        var row = $"{page.Doc.QuerySelectorAll("#GridView1 tr").Skip(1).ToList().FindIndex(r => r.TextContent.Contains(name))}";
        page = await b.PostBack(page, "GridView1", "Edit$" + row);
        var box = page.Doc.QuerySelector("#GridView1 input[type=text]").GetAttribute("name");
        // The Update link's href is a postback call. Splitting on quotes takes its first quoted
        // argument, which is the event target to post.
        var update = page.Doc.QuerySelectorAll("#GridView1 a").First(a => a.TextContent == "Update").GetAttribute("href").Split('\'')[1];
        await b.Post(page, null, new() { ["__EVENTTARGET"] = update, [box] = name + "改" });
        var filter = (await b.Get(P + "Filter.aspx")).Doc.QuerySelectorAll("li").Select(li => li.TextContent).ToArray();
        Assert.Equal((false, true), (filter.Contains(name), filter.Contains(name + "改")));
        // Reuses the index measured before the rename, so the row must still be at the same
        // position.
        await b.PostBack(await b.Get(P + "Bid_Para.aspx?types=bidtypes"), "GridView1", "Delete$" + row);
        Assert.DoesNotContain(name, Text(await b.Get(P + "BidList.aspx"), "ddl_projtypes"));
    }

    [Fact]
    public async Task RemindersAreCachedUntilRefreshedAndShownOnTheHomePage()
    {
        var b = await Login();
        // refresh=1 recomputes the reminder count; the count is read before the new bid is added.
        var before = int.Parse(Text(await b.Get(P + "MsgTip.aspx?refresh=1"), "lbl_bid"));
        await NewBid(b, "提醒" + U(), DateTime.Today.AddDays(3));
        // Without refresh, the cached count is shown, so the new bid does not appear yet.
        Assert.Equal(before, int.Parse(Text(await b.Get(P + "MsgTip.aspx"), "lbl_bid")));
        var tip = await b.Get(P + "MsgTip.aspx?refresh=1");
        // After refresh, the count is one higher and carries the class "r".
        Assert.Equal((before + 1, "r"), (int.Parse(Text(tip, "lbl_bid")), tip.Doc.GetElementById("lbl_bid").GetAttribute("class")));
        var home = await b.Get(P + "Default.aspx");
        // The home page shows a positive count in parentheses, such as "(3)".
        Assert.Matches(@"^\([1-9]\d*\)$", Text(home, "lbl_count"));
        Assert.Contains("参数设置", home.Html);
        // A Browser that has not logged in is sent to the login page.
        Assert.EndsWith("/bid/login.aspx", (await new Browser().Get(P + "Default.aspx")).Url.AbsolutePath);
    }

    [Fact]
    public async Task LogIsAddedWithTodayAndTheUserFilledIn()
    {
        var b = await Login();
        var page = await b.Get(P + "Add_Log.aspx?pid=7");
        // The form opens with today's date and the logged-in user's name already filled in.
        Assert.Equal(($"{DateTime.Now:yyyy-MM-dd}", "管理员"), (page.Value("txt_date"), page.Value("txt_name")));
        Assert.Contains("sln_details_log.aspx?pid=7", (await b.Post(page, "btn_save", new() { ["txt_note"] = "电话" })).Html);
        // With t=pop, saving answers with a script that closes the parent's layer, not a link back
        // to the log.
        Assert.Contains("parent.layer.closeAll()", (await b.Post(await b.Get(P + "Add_Log.aspx?pid=7&t=pop"), "btn_save")).Html);
    }

    static async Task<string> Milestone(Browser b, int pid, string name)
    {
        await b.Post(await b.Get(P + $"Add_milestone.aspx?pid={pid}"), "btn_add", new() { ["txt_milestone"] = name });
        // Reads the new milestone's id from its link on the plan page, after "&id=". First needs
        // the name to appear, so names must be unique within a pid.
        return (await b.Get(Plan + pid)).Doc.QuerySelectorAll("h4 a").First(x => x.TextContent == name).GetAttribute("href").Split("&id=")[1];
    }

    [Fact]
    public async Task MilestoneIsAddedEditedAndDeleted()
    {
        var b = await Login();
        // A random pid makes the plan start empty, so names on it come only from this test.
        var pid = rnd.Next(100000, int.MaxValue);
        var id = await Milestone(b, pid, "里程碑A");
        var page = await b.Get(P + $"Add_milestone.aspx?pid={pid}&id={id}");
        Assert.Equal("里程碑A", page.Value("txt_milestone"));
        Assert.Contains($"sln_details_plan.aspx?pid={pid}", (await b.Post(page, "btn_edit", new() { ["txt_milestone"] = "里程碑B", ["ddl_priority"] = "1" })).Html);
        Assert.Contains("里程碑B", (await b.Get(Plan + pid)).Text);
        // a milestone of priority 高 opens with it selected, and is deleted from there
        page = await b.Get(P + $"Add_milestone.aspx?pid={pid}&id={id}");
        Assert.Equal("高", page.Doc.QuerySelector("#ddl_priority option[selected]").TextContent);
        await b.Post(page, "btn_del");
        Assert.DoesNotContain("里程碑B", (await b.Get(Plan + pid)).Text);
    }

    [Fact]
    public async Task TaskIsAddedEditedWithReasonHistoryAndDeleted()
    {
        var b = await Login();
        var pid = rnd.Next(100000, int.MaxValue);
        var mid = await Milestone(b, pid, "阶段");
        await b.Post(await b.Get(P + $"Add_target.aspx?pid={pid}&mid={mid}"), "btn_add",
            new() { ["txt_target"] = "任务一", ["txt_planstartdate"] = "2030-01-02", ["txt_planenddate"] = "2030-02-03", ["txt_per"] = "20" });
        var row = (await b.Get(Plan + pid)).Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains("任务一"));
        // Newlines are removed so that "." can match across the row's cells.
        Assert.Matches("2030-01-02.*20%", row.TextContent.Replace("\n", ""));
        var tid = row.QuerySelector("a").GetAttribute("href").Split("tid=")[1];
        foreach (var reason in new[] { "延期一", "延期二" })
            await b.Post(await b.Get(P + $"Add_target.aspx?pid={pid}&tid={tid}"), "btn_edit", new() { ["txt_reason"] = reason });
        var page = await b.Get(P + $"Add_target.aspx?pid={pid}&tid={tid}");
        // Each edit appends its reason and the user's name, in order, to lbl_reason.
        Assert.Matches("^延期一 管理员 .+延期二 管理员 ", Text(page, "lbl_reason"));
        // Edits that post only a reason leave the planned end date unchanged.
        Assert.Equal("2030-02-03", page.Value("txt_planenddate"));
        await b.Post(page, "btn_del");
        Assert.DoesNotContain("任务一", (await b.Get(Plan + pid)).Text);
    }

    [Fact]
    public async Task PlanShowsTasksUnderTheirMilestones()
    {
        var b = await Login();
        var pid = rnd.Next(100000, int.MaxValue);
        await Milestone(b, pid, "第一阶段");
        var mid = await Milestone(b, pid, "第二阶段");
        await b.Post(await b.Get(P + $"Add_target.aspx?pid={pid}&mid={mid}"), "btn_add", new() { ["txt_target"] = "施工图", ["txt_planstartdate"] = "2030-01-01", ["txt_planenddate"] = "2030-01-09" });
        // [^施]* requires that the task is not shown between the two milestones, so it sits under
        // the second one.
        Assert.Matches("第一阶段[^施]*第二阶段.*施工图", (await b.Get(Plan + pid)).Text.Replace("\n", " "));
        // A non-numeric pid shows no milestones at all.
        Assert.DoesNotContain("阶段", (await b.Get(Plan + "x")).Text);
    }

    [Fact]
    public async Task OrderOfMilestonesIsSaved()
    {
        var b = await Login();
        var pid = rnd.Next(100000, int.MaxValue);
        var ids = new List<string>();
        foreach (var n in new[] { "甲", "乙", "丙" }) ids.Add(await Milestone(b, pid, n));
        // ids and indexs are parallel semicolon lists, each with a trailing semicolon. ids[2] gets
        // 0, ids[0] gets 1 and ids[1] gets 2.
        await b.Get(P + $"OrderItem.aspx?t=updateslnorder&ids={ids[2]};{ids[0]};{ids[1]};&indexs=0;1;2;");
        var items = (await b.Get(P + $"OrderItem.aspx?t=milestone&pid={pid}")).Doc.QuerySelectorAll("#items li").Select(li => li.GetAttribute("data-id"));
        Assert.Equal(new[] { ids[2], ids[0], ids[1] }, items);
    }

    [Fact]
    public async Task DetailsShowTheBidItsLogAndTheEmptyApprovalSteps()
    {
        var b = await Login();
        // The name contains markup. Text returns textContent, so an exact match shows that the
        // tags appear as text and are not rendered.
        var name = "<i>详情</i>" + U();
        var page = await b.Get($"/bid/bid2/details.aspx?id={await NewBid(b, name)}");
        // "--" stands for an approval step with no note.
        Assert.Equal((name, "--"), (Text(page, "projname"), Text(page, "lbl_notesc")));
        Assert.Contains("新建项目", Text(page, "log"));
    }

    /// <summary>
    /// Each case opens a page without logging in. In the last case the pid contains a quote, which
    /// must come out escaped inside the script's string.
    /// </summary>
    [Theory]
    [InlineData("/bid/Default.aspx", "进入投标管理")]
    [InlineData("/bid/admin/Default_admin.aspx", "参数设置")]
    [InlineData("/bid/bid/Filter.aspx", "浦东新区")]
    [InlineData("/bid/UserControls/sln_js.aspx?index=2&pid=a%22b", "sln_index = \"2\", sln_pid = \"a\\\"b\"")]
    public async Task SmallPagesRender(string path, string text) => Assert.Contains(text, (await new Browser().Get(path)).Html);
}
