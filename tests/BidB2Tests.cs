/*
 * Integration tests for the tender form, project lists, quick queries, payments and the pages of
 * won projects. NewBid is the main helper: it fills new_bid.aspx with dates relative to today and
 * submits or saves it. Won marks a tender as won through the quick-query handler. Many tests use a
 * new Browser without calling Login, while others use the local Login for admin. Rows filters the
 * #list table on a random key, as in the B1 tests, and several tests read generated JSON or an
 * xlsx export.
 */
using System.Text.Json;
using Xunit;

namespace Tests;

/// <summary>bid part B2: the tender form, project lists, quick queries, payments and the won project's pages.</summary>
public class BidB2Tests
{
    const string B = "/bid/bid/";
    /// <summary>
    /// The date d days from today in yyyy-MM-dd form; Day(-2), for example, is two days ago.
    /// </summary>
    static string Day(int d) => DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");
    static string U() => Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Sign-up runs from startIn days ahead to one day later, and bidding is bidIn days ahead. Only
    /// "submits" yields an id, read from the text after the first "id=" in the redirect query;
    /// other buttons return 0.
    /// </summary>
    internal static async Task<int> NewBid(Browser b, string name, int startIn = 2, int bidIn = 3, string button = "submits")
    {
        var page = await b.Get(B + "new_bid.aspx");
        page = await b.Post(page, button, new()
        {
            ["txt_projname"] = name, ["txt_maxmoney"] = "5000", ["txt_projmgrname"] = "经理" + name, ["txt_note"] = "<b>说明" + name + "</b>",
            ["txt_startdate"] = Day(startIn), ["txt_enddate"] = Day(startIn + 1), ["txt_biddate"] = Day(bidIn), ["txt_link"] = "example.com"
        });
        return button == "submits" ? int.Parse(page.Url.Query.Split("id=")[1]) : 0;
    }

    /// <summary>
    /// Creates a tender with NewBid, then sets isbid=1 through the quick-query handler.
    /// </summary>
    static async Task<int> Won(Browser b, string name)
    {
        var id = await NewBid(b, name);
        await b.Get(B + $"quick_query/update_bid.aspx?id={id}&isbid=1");
        return id;
    }

    static async Task<JsonElement> Json(Browser b, string url) => JsonDocument.Parse((await b.Get(url)).Html).RootElement;

    [Fact]
    public async Task TenderIsSubmittedEditedIntoADraftAndShowsItsNote()
    {
        var b = new Browser();
        var name = "标" + U();
        var id = await NewBid(b, name);
        var twin = await NewBid(b, name);
        // Two tenders with the same name still get one edoc folder each.
        Assert.Equal("2", AdMailTests.Sql($"select count(*) from edoc_folder where projid in ({id}, {twin})"));
        var edit = await b.Get(B + "new_bid.aspx?id=" + id);
        Assert.Equal(name, edit.Value("txt_projname"));
        Assert.Equal("http://example.com", edit.Value("txt_link"));
        Assert.Equal("保存修改", edit.Value("submits"));
        // Posting "save" on the edit form redirects to BidList, and the tender is listed with the
        // 存草稿 status.
        var list = await b.Post(edit, "save", new() { ["txt_projname"] = name + "改" });
        Assert.EndsWith("BidList.aspx", list.Url.AbsolutePath);
        var rows = await b.Post(await b.Get(B + "projlist.aspx"), "search", new() { ["txt_projname"] = name });
        Assert.Contains(name + "改", rows.Text);
        Assert.Contains("存草稿", rows.Text);
        // The note keeps its markup on the intro page.
        Assert.Contains("<b>说明" + name, (await b.Get(B + "intro.aspx?id=" + id)).Html);
    }

    // 报名开始 left empty is kept as its time alone; the edit form shows the decimals as saved and writes them back.
    [Fact]
    public async Task TenderWithoutSignUpDateKeepsItsDecimalsThroughAnEdit()
    {
        var b = new Browser();
        var name = "小数" + U();
        // The sign-up start is posted empty, and the numbers carry trailing decimals.
        var page = await b.Post(await b.Get(B + "new_bid.aspx"), "submits", new()
        {
            ["txt_projname"] = name, ["txt_km"] = "12.50", ["txt_maxmoney"] = "5000.25", ["txt_bidbzjmoney"] = "3.5", ["txt_startdate"] = "", ["txt_biddate"] = Day(3)
        });
        var edit = B + "new_bid.aspx?id=" + page.Url.Query.Split("id=")[1];
        string Numbers(Page p) => string.Join(" ", new[] { "txt_km", "txt_maxmoney", "txt_bidbzjmoney" }.Select(p.Value));
        // The form shows the numbers without trailing zeros, e.g. "12.50" as "12.5".
        Assert.Equal("12.5 5000.25 3.5", Numbers(await b.Get(edit)));
        // Saving the unchanged form must keep the same numbers.
        await b.Post(await b.Get(edit), "save");
        Assert.Equal("12.5 5000.25 3.5", Numbers(await b.Get(edit)));
    }

    [Fact]
    public async Task ProjectListFiltersSortsAndExports()
    {
        var b = new Browser();
        var name = "列" + U();
        await NewBid(b, name + "A");
        // B is only saved, not submitted; in the default order it is listed before A.
        await NewBid(b, name + "B", button: "save");
        var page = await b.Post(await b.Get(B + "projlist.aspx"), "search", new() { ["txt_projname"] = name });
        Assert.True(page.Text.IndexOf(name + "B") < page.Text.IndexOf(name + "A"));
        // The postback on the name sort link puts A before B.
        page = await b.PostBack(page, "lv_lists$lb_projname");
        Assert.True(page.Text.IndexOf(name + "A") < page.Text.IndexOf(name + "B"));
        var none = await b.Post(page, "search", new() { ["txt_projmgrname"] = "无此人" + U() });
        Assert.DoesNotContain(name, none.Text);
        var xlsx = await b.Post(page, "btn_export");
        Assert.EndsWith(".xlsx", xlsx.Url.AbsolutePath);
        // An xlsx file is a zip archive, so it starts with "PK".
        Assert.Equal("PK", System.Text.Encoding.ASCII.GetString(xlsx.Bytes, 0, 2));
    }

    [Fact]
    public async Task QuickQueriesListComingDatesAndPassedBidsUntilDecided()
    {
        var b = new Browser();
        var name = "近" + U();
        // 报's sign-up begins in 2 days and its bidding in 20; 开's sign-up begins in 30 days and
        // its bidding in 4; 过 lies entirely in the past.
        await NewBid(b, name + "报", startIn: 2, bidIn: 20);
        await NewBid(b, name + "开", startIn: 30, bidIn: 4);
        var old = await NewBid(b, name + "过", startIn: -9, bidIn: -2);
        var baoming = (await b.Get(B + "quick_query/baoming.aspx?t=baoming")).Text;
        Assert.Contains(name + "报", baoming);
        Assert.DoesNotContain(name + "开", baoming);
        Assert.Contains(name + "开", (await b.Get(B + "quick_query/baoming.aspx?t=bid")).Text);
        // An unknown t lists none of them.
        Assert.DoesNotContain(name, (await b.Get(B + "quick_query/baoming.aspx?t=x")).Text);
        Assert.Contains(name + "过", (await b.Get(B + "quick_query/passed.aspx")).Text);
        // A non-numeric isbid still answers 200 and leaves the tender among the passed ones.
        Assert.Equal(200, (int)(await b.Get(B + $"quick_query/update_bid.aspx?id={old}&isbid=x")).Status);
        Assert.Contains(name + "过", (await b.Get(B + "quick_query/passed.aspx")).Text);
        // isbid=1 marks the passed tender as decided, so it leaves the list.
        await b.Get(B + $"quick_query/update_bid.aspx?id={old}&isbid=1");
        Assert.DoesNotContain(name + "过", (await b.Get(B + "quick_query/passed.aspx")).Text);
    }

    [Fact]
    public async Task ProgressEntryIsSavedAndClosesThePopup()
    {
        var b = new Browser();
        var id = await NewBid(b, "进" + U());
        var page = await b.Get(B + "process.aspx?id=" + id);
        // The progress form defaults to today and offers at least one step.
        Assert.Equal(Day(0), page.Value("txt_date"));
        Assert.NotNull(page.Doc.QuerySelector("#ddl_procstep option"));
        page = await b.Post(page, "btn_save", new() { ["ddl_per"] = "50", ["txt_note"] = "备注" });
        // A successful save answers with a script that closes the popup.
        Assert.Contains("parent.layer.closeAll()", page.Html);
    }

    [Fact]
    public async Task PickerAndSolutionListServePagedJson()
    {
        var b = new Browser();
        var name = "解" + U();
        await Won(b, name + "1");
        await Won(b, name + "2");
        await NewBid(b, name + "3");
        // The picker counts all three tenders, won or not. With unknown sort fields "x;y" and asc
        // order it still lists name1 first.
        var pop = await Json(b, B + $"pop_project.aspx?t=get&page=1&limit=2&key={name}&field=x;y&order=asc");
        Assert.Equal(3, pop.GetProperty("count").GetInt32());
        Assert.Equal(name + "1", pop.GetProperty("data")[0].GetProperty("projname").GetString());
        // The solution list holds only the two won tenders; page 2 with one row per page gives
        // name2.
        var sln = await Json(b, B + $"sln_lists.aspx?t=getdata&page=2&limit=1&projname={name}");
        Assert.Equal(2, sln.GetProperty("count").GetInt32());
        Assert.Equal(name + "2", sln.GetProperty("data")[0].GetProperty("projname").GetString());
        // None of them has the finished flag, so the count is 0.
        var flagged = await Json(b, B + $"sln_lists.aspx?t=getdata&page=1&limit=9&field=projname&order=desc&projname={name}&is_jgmoney_finished=1");
        Assert.Equal(0, flagged.GetProperty("count").GetInt32());
        var all = await b.Post(await b.Get(B + "pay_proj_lists.aspx"), "btn_Search", new() { ["txt_projname"] = name });
        // The payment project list shows all three, the unwon one included.
        Assert.Equal(3, Rows(all, name).Length);
    }

    [Fact]
    public async Task SolutionDataIsEditedAndShownWithPaymentTotals()
    {
        var b = new Browser();
        var name = "执" + U();
        var id = await Won(b, name);
        var edit = await b.Get(B + "sln_detail_edit.aspx?pid=" + id);
        // The start is today and the end 10 days later.
        edit = await b.Post(edit, "btn_update", new() { ["realmgr"] = "实" + name, ["builder"] = "施工队", ["dt_sstart"] = Day(0), ["dt_send"] = Day(10), ["realprice"] = "800" });
        Assert.Contains("保存成功", edit.Html);
        var detail = await b.Get(B + "sln_detail.aspx?pid=" + id);
        // The days between the two dates, 10, are shown with two decimals.
        Assert.Equal("10.00", detail.Doc.GetElementById("sdays").TextContent);
        Assert.Equal(Day(10), detail.Doc.GetElementById("dt_send").TextContent);
        var over = await b.Get(B + "sln_details_edit.aspx?pid=" + id);
        Assert.Equal("施工队", over.Value("builder"));
        over = await b.Post(over, "btn_update", new() { ["bidprice"] = "12345", ["bidcompany"] = "甲公司" });
        Assert.Contains($"sln_details.aspx?pid={id}", over.Html);
        var details = await b.Get(B + "sln_details.aspx?pid=" + id);
        // The price is shown with thousands separators.
        Assert.EndsWith("12,345", details.Doc.GetElementById("bidprice").TextContent);
        Assert.Equal("甲公司", details.Doc.GetElementById("bidcompany").TextContent);
        // With no payments the summary shows the whole price as unpaid and 0%.
        Assert.Contains("合同额 12345.00，已付 0，未付 12345.00，0%", (await b.Get(B + "sln_details_pay.aspx?pid=" + id)).Text);
        var progress = await b.Post(await b.Get(B + "sln_progress_lists.aspx"), "lb_search", new() { ["txt_projname"] = name });
        // The progress list marks the project with a red badge.
        Assert.Contains("layui-bg-red", progress.Html);
        Assert.Contains("实" + name, progress.Text);
    }

    // The remaining price keeps the cents of the payments; the won projects' list pages on past the 20th.
    [Fact]
    public async Task WonProjectsShowTheRemainingPriceAndPageOn()
    {
        var b = await Login();
        var key = "余款" + U();
        var ids = new List<int>();
        // 21 won projects exceed the 20 rows of the first page.
        for (int i = 0; i < 21; i++) ids.Add(await Won(b, key + i));
        // With a price of 500.50 and payments of 100 and 50.50, the remaining price is 500.50 -
        // 150.50 = 350.00.
        await b.Post(await b.Get(B + "sln_details_edit.aspx?pid=" + ids[0]), "btn_update", new() { ["bidprice"] = "500.50" });
        foreach (var money in new[] { "100", "50.50" })
            await b.Post(await b.Get(B + "Add_pay.aspx?pid=" + ids[0]), "btn_add", new() { ["paymoney"] = money });
        var page = await b.Post(await b.Get(B + "SlnList.aspx"), "ctl00$body$Button3", new() { ["ctl00$body$txt_projname"] = key });
        Assert.Equal(20, Rows(page, key).Length);
        // The "2" link's href holds the postback target in single quotes; Split('\'')[1] takes it
        // out.
        var next = page.Doc.QuerySelectorAll("a").First(a => a.TextContent == "2").GetAttribute("href").Split('\'')[1];
        // The first-created project, key0, is the one left for page two.
        var row = Assert.Single(Rows(await b.PostBack(page, next), key));
        Assert.Contains(key + "0", row);
        Assert.Contains("350.00", row);
    }

    [Fact]
    public async Task IntroductionIsSavedFromTheEditor()
    {
        var b = new Browser();
        var id = await Won(b, "介" + U());
        await b.Get(B + "sln_detail_intro.edit.aspx?pid=" + id);
        var note = "<p>介绍 100%</p>";
        // The note is URL-escaped before form encoding, so the handler receives it encoded twice.
        await b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + B + $"sln_detail_intro.edit.aspx?t=updatecontent&pid={id}")
        { Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["note"] = Uri.EscapeDataString(note) }) });
        Assert.Contains(note, (await b.Get(B + "intro.aspx?pid=" + id)).Html);
        Assert.Contains("介绍 100%", (await b.Get(B + "sln_detail_intro.edit.aspx?pid=" + id)).Text);
    }

    [Fact]
    public async Task UploadAnswersWithTheStoredFile()
    {
        var b = new Browser();
        var res = await b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + B + "lay_upload.ashx")
        { Content = new MultipartFormDataContent { { new ByteArrayContent("图片内容"u8.ToArray()), "file", "a.png" } } });
        // The upload answers with JSON whose data.src is the stored file's URL.
        var src = JsonDocument.Parse(res.Html).RootElement.GetProperty("data").GetProperty("src").GetString();
        // Fetching that URL returns the uploaded content.
        Assert.Equal("图片内容", (await b.Get(src)).Html);
    }

    /// <summary>
    /// A new Browser logged in with Login's default user.
    /// </summary>
    static async Task<Browser> Login()
    {
        var b = new Browser();
        await b.Login("/bid/login.aspx");
        return b;
    }

    /// <summary>
    /// Matches the exact id, unlike the suffix match in the B1 tests.
    /// </summary>
    static string Text(Page p, string id) => p.Doc.GetElementById(id)?.TextContent.Trim();
    /// <summary>
    /// Unlike the B1 Rows, the row text is not trimmed.
    /// </summary>
    static string[] Rows(Page p, string key) => p.Doc.QuerySelectorAll("#list tr").Select(r => r.TextContent).Where(t => t.Contains(key)).ToArray();

    // pay_new's form as its save script posts it to ajax/Pay_Handler.ashx
    static async Task<string> Pay(Browser b, string name, string purpose, string money)
    {
        // [11..] strips the 11-character "ctl00$body$" prefix from each name. Inputs without a
        // value attribute give null.
        var o = (await b.Get(B + "pay_new.aspx")).Doc.QuerySelectorAll("#pnl input").ToDictionary(e => e.GetAttribute("name")[11..], e => e.GetAttribute("value"));
        (o["projname"], o["paypurpose"], o["realmoney"], o["invoicemoney"]) = (name, purpose, money, money);
        return (await b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + B + "ajax/Pay_Handler.ashx?t=add")
        { Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["obj1"] = JsonSerializer.Serialize(o) }) })).Html;
    }

    [Fact]
    public async Task PaymentsAreListedFilteredShownAndDeletedByTheTickedIds()
    {
        var b = await Login();
        var key = "付" + U();
        var a = await Pay(b, key + "甲", "预付款", "100");
        await Pay(b, key + "乙", "进度款", "250.5");
        var list = await b.Post(await b.Get(B + "pay_lists.aspx"), "lb_search", new() { ["txt_key"] = key });
        // Newer payments come first, and the amounts are shown with two decimals.
        Assert.Matches($"{key}乙250.50.*进度款.*{key}甲100.00.*预付款", string.Join("|", Rows(list, key)));
        // Posting the dropdown as __EVENTTARGET filters by purpose.
        Assert.Contains(key + "甲", Assert.Single(Rows(await b.Post(list, null, new() { ["__EVENTTARGET"] = "ddl_paypurpose", ["ddl_paypurpose"] = "预付款" }), key)));
        var edit = await b.Get(B + "pay_new.aspx?id=" + a);
        Assert.Equal((key + "甲", Day(0)), (edit.Value("projname"), edit.Value("paydate")));
        // The edit form offers 进度款 among its purposes.
        Assert.NotNull(edit.Doc.QuerySelector("input[name=paypurpose2][value=进度款]"));
        var detail = await b.Get(B + "pay_detail.aspx?id=" + a);
        Assert.Equal((key + "甲", "预付款", "100.00", Day(0), "管理员"), (Text(detail, "projname"), Text(detail, "paypurpose"), Text(detail, "realmoney"), Text(detail, "dt_paydate"), Text(detail, "opname")));
        // The non-numeric entry does not stop the deletion of 甲.
        await b.Get(B + $"pay_lists.aspx?t=del&ids=x,{a}");
        // Posting the old list's search again reflects the deletion.
        Assert.Contains(key + "乙", Assert.Single(Rows(await b.Post(list, "lb_search"), key)));
    }

    [Fact]
    public async Task LogTabListsTheNewestEntryFirstAndRemovesOne()
    {
        var b = await Login();
        var id = await Won(b, "志" + U());
        foreach (var note in new[] { "旧日志", "新日志" })
            await b.Post(await b.Get(B + $"Add_Log.aspx?pid={id}&t=pop"), "btn_save", new() { ["txt_note"] = note });
        var log = B + "sln_details_log.aspx?pid=" + id;
        var page = await b.Get(log);
        // Newlines are removed so "." can span entries; the newest entry comes first.
        Assert.Matches("新日志管理员.*旧日志管理员", page.Text.Replace("\n", ""));
        // The id is scraped from the first removelog( call on the page, which belongs to the
        // newest entry.
        await b.Get(B + "sln_details_log.aspx?t=removelog&id=" + page.Html.Split("removelog(")[1].Split(')')[0]);
        page = await b.Get(log);
        Assert.Equal((false, true), (page.Text.Contains("新日志"), page.Text.Contains("旧日志")));
        // A non-numeric pid gives an empty body.
        Assert.Equal("", (await b.Get(B + "sln_details_log.aspx?pid=x")).Html);
    }

    [Fact]
    public async Task FilesTabListsTheProjectsDocumentsUntilDeleted()
    {
        var (b, edoc) = (await Login(), new Browser());
        await edoc.Login("/edoc/login.aspx");
        var id = await Won(b, "档" + U());
        var guid = "";
        // After the loop, guid holds the last upload's, b.txt.
        foreach (var f in new[] { "a.txt", "b.txt" })
            guid = JsonDocument.Parse((await edoc.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + $"/edoc/edoc/_upload_file.aspx?id=1&projid={id}")
            { Content = new MultipartFormDataContent { { new StringContent("内容" + f), "file", f } } })).Html).RootElement.GetProperty("guid").GetString();
        var files = (await b.Get(B + "sln_details_file.aspx?pid=" + id)).Doc.QuerySelectorAll("a");
        // The newest file comes first.
        Assert.Equal("b.txt,a.txt", string.Join(",", files.Select(a => a.TextContent)));
        Assert.Equal("内容b.txt", (await b.Get(files[0].GetAttribute("href"))).Html);
        // Deleting b.txt's guid leaves only a.txt.
        await b.Get(B + "ajax/delete_hard.aspx?guid=" + guid);
        Assert.Equal("a.txt", Assert.Single((await b.Get(B + "sln_details_file.aspx?pid=" + id)).Doc.QuerySelectorAll("a")).TextContent);
    }

    [Fact]
    public async Task PlanAndReportingShowMilestonesWithTasksThatAreLockedClosedAndDeleted()
    {
        var b = await Login();
        var id = await Won(b, "程" + U());
        foreach (var m in new[] { "阶段一", "阶段二" })
            await b.Post(await b.Get(B + $"Add_milestone.aspx?pid={id}"), "btn_add", new() { ["txt_milestone"] = m });
        var rep = B + $"sln_details_reporting.aspx?pid={id}";
        // Each milestone heading's link is its delete URL, which also carries the milestone's mid.
        var del = (await b.Get(rep)).Doc.QuerySelectorAll("h4 a").Select(a => a.GetAttribute("href")).ToArray();
        foreach (var t in new[] { "任务甲", "任务乙" })
            await b.Post(await b.Get(B + $"Add_target.aspx?pid={id}&mid={del[0].Split("mid=")[1]}"), "btn_add",
                new() { ["txt_target"] = t, ["txt_mgrname"] = "张三", ["txt_planstartdate"] = "2030-01-02", ["txt_planenddate"] = "2030-02-03", ["txt_per"] = "20" });
        Assert.Matches("(?s)阶段一\\s*任务甲张三2030-01-022030-02-0320%\\s*任务乙.*阶段二", (await b.Get(B + $"sln_details_plan.aspx?pid={id}")).Text);
        // [7..] drops the first seven characters of each src, leaving the image file name.
        string Imgs(Page p) => string.Join(",", p.Doc.QuerySelectorAll("td img").Select(i => i.GetAttribute("src")[7..]));
        string Link(Page p, int i) => B + p.Doc.QuerySelectorAll("td a")[i].GetAttribute("href");
        var page = await b.Get(rep);
        // The first two row links are both taken from the same earlier page.
        await b.Get(Link(page, 0));
        page = await b.Get(Link(page, 1));
        // These are the expected icons after following those two links.
        Assert.Equal("lock.jpg,open.gif,unlock.jpg,close.gif", Imgs(page));
        Assert.StartsWith("lock.jpg,close.gif", Imgs(await b.Get(Link(page, 1))));
        // Following the second milestone's delete link removes 阶段二.
        page = await b.Get(B + del[1]);
        Assert.Equal((true, false), (page.Text.Contains("阶段一"), page.Text.Contains("阶段二")));
        // A non-numeric tid answers 500.
        Assert.Equal(500, (int)(await b.Get(rep + "&tid=x")).Status);
    }

    [Fact]
    public async Task LostBidsAreCountedAndListedWithTheirReasons()
    {
        var b = await Login();
        var key = "失" + U();
        int[] Counts(Page p) => new[] { "lbl_total", "lbl_thisyeartotal", "lbl_thisyearunbid" }.Select(c => int.Parse(Text(p, c))).ToArray();
        var before = Counts(await b.Get(B + "unbid_lists.aspx"));
        foreach (var (n, reason) in new[] { ("甲", "价格偏高"), ("乙", "资质'不足") })
        {
            // 1 - DayOfYear lands on January 1 of the current year; on day 40 it is -39. That
            // keeps the bid within this year's counters.
            var id = await NewBid(b, key + n, bidIn: 1 - DateTime.Today.DayOfYear);
            await b.Post(await b.Get(B + $"bid_status_change.aspx?id={id}"), "ctl00$body$btn_save",
                new() { ["ctl00$body$ddl_bidstatus"] = "未中标", ["ctl00$body$txt_reason"] = reason, ["ctl00$body$txt_unbidcompany"] = "乙公司" });
        }
        var page = await b.Get(B + "unbid_lists.aspx");
        // Each of the three counters must rise by 2.
        Assert.Equal(before.Select(c => c + 2), Counts(page));
        Assert.Equal(2, Rows(page, key).Length);
        // Partial company and reason texts, one with an apostrophe, match only 乙.
        Assert.Contains(key + "乙", Assert.Single(Rows(await b.Post(page, "lb_search", new() { ["txt_unbidcompany"] = "乙公", ["txt_unbidreason"] = "质'不" }), key)));
    }

    [Theory]
    [InlineData("docs.aspx", "文档")]
    [InlineData("excel.aspx?url=/bid/a.xlsx", "在线编辑")]
    [InlineData("gantt.aspx", "甘特图")]
    [InlineData("sln_details_progress.aspx", "进度")]
    [InlineData("sln_details_status.aspx", "状态")]
    [InlineData("sln_details_gantt.aspx?pid=1&year=2001", "< 2001 >")]
    public async Task ShellPagesRender(string path, string text)
    {
        // Each page is fetched by a Browser that has not logged in and must contain its text.
        Assert.Contains(text, (await new Browser().Get(B + path)).Text);
    }

}
