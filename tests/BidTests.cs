using System.IO.Compression;
using System.Text.Json;
using Xunit;

namespace Tests;

/// <summary>bid part A: bids and their approval, lists, parameters, plan items, payments, report.</summary>
public class BidTests
{
    const string P = "/bid/bid/";
    static readonly Random rnd = new();
    static string U() => Guid.NewGuid().ToString("N")[..8];

    static async Task<Browser> Login(string user = "admin")
    {
        var b = new Browser();
        await b.Login("/bid/login.aspx", user);
        return b;
    }

    static Task<Page> Ajax(Browser b, string url, Dictionary<string, string> form) =>
        b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + P + url) { Content = new FormUrlEncodedContent(form) });

    // Bid_New's form as its save script posts it to ajax/Bid_Handler.ashx
    static async Task<Page> SaveBid(Browser b, string query, Dictionary<string, string> set)
    {
        var page = await b.Get(P + "Bid_New.aspx" + query);
        var o = page.Doc.GetElementById("pnl_rotate").QuerySelectorAll("input,select").ToDictionary(e => e.GetAttribute("name"),
            e => (e.LocalName == "select" ? e.QuerySelector("option[selected]") ?? e.QuerySelector("option") : e)?.GetAttribute("value") ?? "");
        foreach (var kv in set) o["ctl00$body$" + kv.Key] = kv.Value;
        return await Ajax(b, "ajax/Bid_Handler.ashx?t=" + (query == "" ? "add" : "edit"),
            new() { ["obj1"] = JsonSerializer.Serialize(o), ["id"] = query.Replace("?id=", "") });
    }

    static async Task<int> NewBid(Browser b, string name, DateTime? biddate = null) =>
        int.Parse((await SaveBid(b, "", new() { ["projname"] = name, ["biddate"] = (biddate ?? DateTime.Today.AddMonths(1)).ToString("yyyy-MM-dd") })).Html);

    static async Task<Page> BidMgrAction(Browser b, string button, string key, params int[] ids) =>
        await b.Post(await b.Get(P + "BidMgr.aspx"), null, new() { ["__EVENTTARGET"] = button, ["__EVENTARGUMENT"] = "", ["hf_ids"] = string.Join(",", ids), ["txt_projname"] = key });

    // NextStep with the approvers picked by their option text ("" = none); returns the page it sends to
    static async Task<Page> Submit(Browser b, int id, string sc = "", string zjl = "")
    {
        var page = await b.Get(P + $"NextStep.aspx?id={id}");
        string Pick(string ddl, string text) => text == "" ? "0" : page.Doc.QuerySelectorAll($"#{ddl} option").First(o => o.TextContent == text).GetAttribute("value");
        return await b.Post(page, "btn_submit", new() { ["ddl_sc"] = Pick("ddl_sc", sc), ["ddl_zjl"] = Pick("ddl_zjl", zjl) });
    }

    static async Task<Page> Audit(string user, int id, string status, string note)
    {
        var b = await Login(user);
        return await b.Post(await b.Get(P + $"Auditing.aspx?id={id}"), "btnSubmit", new() { ["ddl_auditstatus"] = status, ["txt_note"] = note });
    }

    static async Task<string> Waiting(string user) => Text(await (await Login(user)).Get(P + "AuditingList.aspx"), "form1");

    const string SC = "市场部-市场审批人", ZJL = "总经办-总经理审批人";

    [Fact]
    public async Task NextStepSendsTheBidToTheFirstChosenApproverOrApprovesIt()
    {
        var b = await Login();
        var key = "提交" + U();
        var direct = await NewBid(b, key + "甲");
        var chain = await NewBid(b, key + "乙");
        Assert.EndsWith("/BidList.aspx", (await Submit(b, direct)).Url.AbsolutePath);
        Assert.EndsWith("/BidList.aspx", (await Submit(b, chain, SC, ZJL)).Url.AbsolutePath);
        var list = await b.Post(await b.Get(P + "BidList.aspx"), "search", new() { ["txt_projname"] = key });
        var rows = list.Doc.QuerySelectorAll("#list tr");
        Assert.Contains("已同意", rows.First(r => r.TextContent.Contains(key + "甲")).TextContent);
        Assert.Contains("审批中", rows.First(r => r.TextContent.Contains(key + "乙")).TextContent);
        Assert.Contains(key + "乙", await Waiting("bidsc"));
        Assert.DoesNotContain(key + "乙", await Waiting("bidzjl"));
        Assert.EndsWith("/BidList.aspx", (await Submit(b, 0)).Url.AbsolutePath);
    }

    [Fact]
    public async Task ApprovalsMoveAlongTheChainUntilApprovedOrRefused()
    {
        var b = await Login();
        var key = "审批" + U();
        var ok = await NewBid(b, key + "甲");
        var no = await NewBid(b, key + "乙");
        foreach (var id in new[] { ok, no }) await Submit(b, id, SC, ZJL);
        Assert.Contains($"'_a_{ok}'", (await Audit("bidsc", ok, "1", "可以")).Html);
        await Audit("bidsc", no, "1", "");
        var page = await b.Get($"/bid/bid2/details.aspx?id={ok}");
        Assert.StartsWith("【同意】 可以市场审批人", Text(page, "lbl_notesc"));
        Assert.Equal("审批中", Text(page, "lbl_process"));
        await Audit("bidzjl", ok, "1", "");
        await Audit("bidzjl", no, "-1", "不行");
        Assert.Equal("审批通过", Text(await b.Get($"/bid/bid2/details.aspx?id={ok}"), "lbl_process"));
        page = await b.Get($"/bid/bid2/details.aspx?id={no}");
        Assert.Equal("审批拒绝", Text(page, "lbl_process"));
        Assert.StartsWith("【拒绝】 不行", Text(page, "lbl_notezjl"));
        Assert.DoesNotContain(key, await Waiting("bidzjl"));
    }

    [Fact]
    public async Task MyApprovalsListsTheBidsWaitingForMe()
    {
        var b = await Login();
        var key = "待办" + U();
        foreach (var n in new[] { "甲", "乙" }) await Submit(b, await NewBid(b, key + n), SC);
        var mine = await Waiting("bidsc");
        Assert.Contains(key + "甲", mine);
        Assert.Contains(key + "乙", mine);
        Assert.DoesNotContain(key, await Waiting("admin"));
    }

    [Fact]
    public async Task BoardChangesStatusesOfTheTickedBidsAndTotalsThem()
    {
        var b = await Login();
        var key = "看板" + U();
        var ids = new[] { await NewBid(b, key + "甲"), await NewBid(b, key + "乙") };
        foreach (var id in ids) await Submit(b, id);
        var page = await BidMgrAction(b, "lb_bid_bid", key, ids[0]);
        Assert.Equal(("2", "1", "1"), (Text(page, "lbl_totalcount"), Text(page, "lbl_bidcount"), Text(page, "lbl_waitbidcount")));
        page = await BidMgrAction(b, "lb_bzj", key, ids);
        Assert.All(page.Doc.QuerySelectorAll("#list tr").Skip(1), r => Assert.Equal("1", r.Children[6].TextContent));
        page = await BidMgrAction(b, "lb_del", key, ids[1]);
        Assert.Equal("1", Text(page, "lbl_totalcount"));
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, (await BidMgrAction(b, "lb_del", key)).Status);
    }

    static string Text(Page p, string id) => p.Doc.GetElementById(id)?.TextContent.Trim();

    [Fact]
    public async Task BidIsCreatedAndEditedThroughTheLinqModel()
    {
        var b = await Login();
        var name = "新建" + U();
        var id = await NewBid(b, name);
        var edit = await b.Get(P + "Bid_New.aspx?id=" + id);
        Assert.Equal(name, edit.Value("projname"));
        Assert.Contains("保存修改", edit.Html);
        Assert.Equal(id.ToString(), (await SaveBid(b, "?id=" + id, new() { ["projname"] = name + "改", ["days"] = "45" })).Html);
        edit = await b.Get(P + "Bid_New.aspx?id=" + id);
        Assert.Equal(name + "改", edit.Value("projname"));
        Assert.Equal("45", edit.Value("days"));
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, (await b.Get(P + "Bid_New.aspx?id=x")).Status);
    }

    [Fact]
    public async Task BidListFiltersExportsAndDeletes()
    {
        var b = await Login();
        var key = "列表" + U();
        var ids = new[] { await NewBid(b, key + "甲"), await NewBid(b, key + "乙") };
        var page = await b.Post(await b.Get(P + "BidList.aspx"), "search", new() { ["txt_projname"] = key });
        Assert.Equal("2", Text(page, "lbl_total"));
        Assert.Contains("▪ 审批中", page.Doc.GetElementById("list").TextContent);
        var xlsx = await b.Post(page, "btn_export");
        Assert.EndsWith(".xlsx", xlsx.Url.AbsolutePath);
        using (var zip = new ZipArchive(new MemoryStream(xlsx.Bytes)))
        {
            var text = new StreamReader(zip.Entries.First(e => e.FullName.Contains("sharedStrings")).Open()).ReadToEnd();
            Assert.Contains(key + "甲", text);
            Assert.Contains(key + "乙", text);
            Assert.Contains("项目名称", text);
        }
        await b.Get(P + "BidList.aspx?t=del&id=" + ids[0]);
        page = await b.Post(await b.Get(P + "BidList.aspx"), "search", new() { ["txt_projname"] = key });
        Assert.Equal("1", Text(page, "lbl_total"));
        Assert.DoesNotContain(key + "甲", page.Html);
    }

    [Fact]
    public async Task ProcessLogShowsEachBidsLatestStep()
    {
        var b = await Login();
        var key = "进度" + U();
        await NewBid(b, key + "甲");
        await NewBid(b, key + "乙");
        var rows = (await b.Get(P + "BidProcessLog.aspx")).Doc.QuerySelectorAll("#list tr").Where(r => r.TextContent.Contains(key)).ToList();
        Assert.Equal(2, rows.Count);
        Assert.All(rows, r => Assert.Contains("新建项目", r.TextContent));
    }

    [Fact]
    public async Task ReportCountsBidsAndWinsInTheRange()
    {
        var b = await Login();
        var day = new DateTime(2100 + rnd.Next(800), 1 + rnd.Next(12), 1 + rnd.Next(28));
        var won = await NewBid(b, "统计" + U(), day);
        await NewBid(b, "统计" + U(), day);
        await BidMgrAction(b, "lb_bid_bid", "", won);
        var d = day.ToString("yyyy-MM-dd");
        var page = await b.Post(await b.Get(P + "Rpt_bid.aspx"), "btn_search", new() { ["txt_dt1"] = d, ["txt_dt2"] = d });
        Assert.Equal(("2", "1", "50.00%"), (Text(page, "lbl_total"), Text(page, "lbl_bid"), Text(page, "lbl_rate")));
        page = await b.Post(page, "btn_search", new() { ["txt_dt2"] = "x" });
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, page.Status);
    }

    [Fact]
    public async Task ParameterAddedIsOfferedByTheBidForms()
    {
        var b = await Login();
        var name = "类型" + U();
        var page = await b.Post(await b.Get(P + "Bid_Para.aspx?types=bidtypes"), "txt_add", new() { ["txt_cat"] = name });
        Assert.Contains(name, Text(page, "GridView1"));
        Assert.Contains(name, (await b.Get(P + "BidList.aspx")).Doc.GetElementById("ddl_projtypes").TextContent);
        page = await b.Post(page, "txt_add", new() { ["txt_cat"] = "" });
        Assert.Contains("名称不能够为空", page.Html);
    }

    [Fact]
    public async Task FilterListsTypesAndAreas()
    {
        var text = (await new Browser().Get(P + "Filter.aspx")).Text;
        Assert.Contains("施工", text);
        Assert.Contains("浦东新区", text);
    }

    [Fact]
    public async Task RemindersAreCachedUntilRefreshedAndShownOnTheHomePage()
    {
        var b = await Login();
        var before = int.Parse(Text(await b.Get(P + "MsgTip.aspx?refresh=1"), "lbl_bid"));
        await NewBid(b, "提醒" + U(), DateTime.Today.AddDays(3));
        Assert.Equal(before, int.Parse(Text(await b.Get(P + "MsgTip.aspx"), "lbl_bid")));
        var tip = await b.Get(P + "MsgTip.aspx?refresh=1");
        Assert.Equal(before + 1, int.Parse(Text(tip, "lbl_bid")));
        Assert.Equal("r", tip.Doc.GetElementById("lbl_bid").GetAttribute("class"));
        var home = await b.Get(P + "Default.aspx");
        Assert.Matches(@"^\([1-9]\d*\)$", Text(home, "lbl_count"));
        Assert.Contains("参数设置", home.Html);
        Assert.EndsWith("/bid/login.aspx", (await new Browser().Get(P + "Default.aspx")).Url.AbsolutePath);
    }

    [Fact]
    public async Task LogIsAddedWithTodayAndTheUserFilledIn()
    {
        var b = await Login();
        var page = await b.Get(P + "Add_Log.aspx?pid=7");
        Assert.Equal((DateTime.Now.ToString("yyyy-MM-dd"), "管理员"), (page.Value("txt_date"), page.Value("txt_name")));
        Assert.Contains("sln_details_log.aspx?pid=7", (await b.Post(page, "btn_save", new() { ["txt_note"] = "电话" })).Html);
        Assert.Contains("parent.layer.closeAll()", (await b.Post(await b.Get(P + "Add_Log.aspx?pid=7&t=pop"), "btn_save")).Html);
    }

    [Fact]
    public async Task PaymentIsRecorded()
    {
        var b = await Login();
        var page = await b.Get(P + "Add_pay.aspx?pid=9");
        Assert.Equal((DateTime.Now.ToString("yyyy-MM-dd"), "0"), (page.Value("paydate"), page.Value("bidprice")));
        Assert.Contains("sln_details_pay.aspx?pid=9", (await b.Post(page, "btn_add", new() { ["paymoney"] = "100", ["rate"] = "10" })).Html);
    }

    static async Task<(string id, Page plan)> Milestone(Browser b, int pid, string name)
    {
        await b.Post(await b.Get(P + $"Add_milestone.aspx?pid={pid}"), "btn_add", new() { ["txt_milestone"] = name });
        var plan = await b.Get($"/bid/pln/Pln_Details_Plan.aspx?pid={pid}");
        var a = plan.Doc.QuerySelectorAll("h4 a").First(x => x.TextContent == name);
        return (a.GetAttribute("href").Split("&id=")[1], plan);
    }

    [Fact]
    public async Task MilestoneIsAddedEditedAndDeleted()
    {
        var b = await Login();
        var pid = rnd.Next(100000, int.MaxValue);
        var (id, _) = await Milestone(b, pid, "里程碑A");
        var page = await b.Get(P + $"Add_milestone.aspx?pid={pid}&id={id}");
        Assert.Equal("里程碑A", page.Value("txt_milestone"));
        Assert.Contains($"sln_details_plan.aspx?pid={pid}", (await b.Post(page, "btn_edit", new() { ["txt_milestone"] = "里程碑B" })).Html);
        Assert.Contains("里程碑B", (await b.Get($"/bid/pln/Pln_Details_Plan.aspx?pid={pid}")).Text);
        await b.Post(await b.Get(P + $"Add_milestone.aspx?pid={pid}&id={id}"), "btn_del");
        Assert.DoesNotContain("里程碑B", (await b.Get($"/bid/pln/Pln_Details_Plan.aspx?pid={pid}")).Text);
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, (await b.Get(P + $"Add_milestone.aspx?pid={pid + 1}&id={id}")).Status);
    }

    [Fact]
    public async Task TaskIsAddedEditedWithReasonHistoryAndDeleted()
    {
        var b = await Login();
        var pid = rnd.Next(100000, int.MaxValue);
        var (mid, _) = await Milestone(b, pid, "阶段");
        var page = await b.Get(P + $"Add_target.aspx?pid={pid}&mid={mid}");
        await b.Post(page, "btn_add", new() { ["txt_target"] = "任务一", ["txt_planstartdate"] = "2030-01-02", ["txt_planenddate"] = "2030-02-03", ["txt_per"] = "20" });
        var plan = await b.Get($"/bid/pln/Pln_Details_Plan.aspx?pid={pid}");
        var row = plan.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains("任务一"));
        Assert.Contains("2030-01-02", row.TextContent);
        Assert.Contains("20%", row.TextContent);
        var tid = row.QuerySelector("a").GetAttribute("href").Split("tid=")[1];
        foreach (var reason in new[] { "延期一", "延期二" })
            await b.Post(await b.Get(P + $"Add_target.aspx?pid={pid}&tid={tid}"), "btn_edit", new() { ["txt_reason"] = reason });
        page = await b.Get(P + $"Add_target.aspx?pid={pid}&tid={tid}");
        Assert.Matches("^延期一 管理员 .+延期二 管理员 ", Text(page, "lbl_reason"));
        Assert.Equal("2030-02-03", page.Value("txt_planenddate"));
        await b.Post(page, "btn_del");
        Assert.DoesNotContain("任务一", (await b.Get($"/bid/pln/Pln_Details_Plan.aspx?pid={pid}")).Text);
    }

    [Fact]
    public async Task PlanShowsTasksUnderTheirMilestones()
    {
        var b = await Login();
        var pid = rnd.Next(100000, int.MaxValue);
        await Milestone(b, pid, "第一阶段");
        var (mid, _) = await Milestone(b, pid, "第二阶段");
        await b.Post(await b.Get(P + $"Add_target.aspx?pid={pid}&mid={mid}"), "btn_add", new() { ["txt_target"] = "施工图", ["txt_planstartdate"] = "2030-01-01", ["txt_planenddate"] = "2030-01-09" });
        var text = (await b.Get($"/bid/pln/Pln_Details_Plan.aspx?pid={pid}")).Text;
        Assert.Matches("第一阶段[^施]*第二阶段.*施工图", text.Replace("\n", " "));
        Assert.DoesNotContain("阶段", (await b.Get("/bid/pln/Pln_Details_Plan.aspx?pid=x")).Text);
    }

    [Fact]
    public async Task OrderOfMilestonesIsSaved()
    {
        var b = await Login();
        var pid = rnd.Next(100000, int.MaxValue);
        var ids = new List<string>();
        foreach (var n in new[] { "甲", "乙", "丙" }) ids.Add((await Milestone(b, pid, n)).id);
        await b.Get(P + $"OrderItem.aspx?t=updateslnorder&ids={ids[2]};{ids[0]};{ids[1]};&indexs=0;1;2;");
        var items = (await b.Get(P + $"OrderItem.aspx?t=milestone&pid={pid}")).Doc.QuerySelectorAll("#items li").Select(li => li.GetAttribute("data-id"));
        Assert.Equal(new[] { ids[2], ids[0], ids[1] }, items);
    }

    [Fact]
    public async Task DetailsShowTheBidItsLogAndTheEmptyApprovalSteps()
    {
        var b = await Login();
        var name = "详情" + U();
        var id = await NewBid(b, name);
        var page = await b.Get($"/bid/bid2/details.aspx?id={id}");
        Assert.Equal(name, Text(page, "projname"));
        Assert.Equal("--", Text(page, "lbl_notesc"));
        Assert.Contains("新建项目", Text(page, "log"));
        Assert.Equal(System.Net.HttpStatusCode.InternalServerError, (await b.Get("/bid/bid2/details.aspx?id=x")).Status);
    }

    [Theory]
    [InlineData("/bid/Default.aspx", "进入投标管理")]
    [InlineData("/bid/admin/Default_admin.aspx", "参数设置")]
    [InlineData("/bid/UserControls/sln_js.aspx?index=2&pid=a%22b", "sln_index = \"2\", sln_pid = \"a\\\"b\"")]
    public async Task SmallPagesRender(string path, string text) => Assert.Contains(text, (await new Browser().Get(path)).Html);
}
