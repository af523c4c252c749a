using System.Text.Json;
using Xunit;

namespace Tests;

/// <summary>bid part B2: the tender form, project lists, quick queries, payments and the won project's pages.</summary>
public class BidB2Tests
{
    const string B = "/bid/bid/";
    static string Day(int d) => DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");
    static string U() => Guid.NewGuid().ToString("N")[..8];

    static async Task<int> NewBid(Browser b, string name, int startIn = 2, int bidIn = 3, string button = "submits")
    {
        var page = await b.Get(B + "new_bid.aspx");
        page = await b.Post(page, button, new()
        {
            ["txt_projname"] = name, ["txt_maxmoney"] = "5000", ["txt_projmgrname"] = "经理" + name, ["txt_note"] = "<b>说明" + name + "</b>",
            ["txt_startdate"] = Day(startIn), ["txt_enddate"] = Day(startIn + 1), ["txt_biddate"] = Day(bidIn), ["txt_link"] = "example.com"
        });
        return button == "submits" ? int.Parse(page.Url.Query.Split("id=")[1]) : 0;
    }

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
        var edit = await b.Get(B + "new_bid.aspx?id=" + id);
        Assert.Equal(name, edit.Value("txt_projname"));
        Assert.Equal("http://example.com", edit.Value("txt_link"));
        Assert.Equal("保存修改", edit.Value("submits"));
        var list = await b.Post(edit, "save", new() { ["txt_projname"] = name + "改" });
        Assert.EndsWith("BidList.aspx", list.Url.AbsolutePath);
        var rows = await b.Post(await b.Get(B + "projlist.aspx"), "search", new() { ["txt_projname"] = name });
        Assert.Contains(name + "改", rows.Text);
        Assert.Contains("存草稿", rows.Text);
        Assert.Contains("<b>说明" + name, (await b.Get(B + "intro.aspx?id=" + id)).Html);
    }

    [Fact]
    public async Task ProjectListFiltersSortsAndExports()
    {
        var b = new Browser();
        var name = "列" + U();
        await NewBid(b, name + "A");
        await NewBid(b, name + "B", button: "save");
        var page = await b.Post(await b.Get(B + "projlist.aspx"), "search", new() { ["txt_projname"] = name });
        Assert.True(page.Text.IndexOf(name + "B") < page.Text.IndexOf(name + "A"));
        page = await b.PostBack(page, "lv_lists$lb_projname");
        Assert.True(page.Text.IndexOf(name + "A") < page.Text.IndexOf(name + "B"));
        var none = await b.Post(page, "search", new() { ["txt_projmgrname"] = "无此人" + U() });
        Assert.DoesNotContain(name, none.Text);
        var xlsx = await b.Post(page, "btn_export");
        Assert.EndsWith(".xlsx", xlsx.Url.AbsolutePath);
        Assert.Equal("PK", System.Text.Encoding.ASCII.GetString(xlsx.Bytes, 0, 2));
    }

    [Fact]
    public async Task QuickQueriesListComingDatesAndPassedBidsUntilDecided()
    {
        var b = new Browser();
        var name = "近" + U();
        await NewBid(b, name + "报", startIn: 2, bidIn: 20);
        await NewBid(b, name + "开", startIn: 30, bidIn: 4);
        var old = await NewBid(b, name + "过", startIn: -9, bidIn: -2);
        var baoming = (await b.Get(B + "quick_query/baoming.aspx?t=baoming")).Text;
        Assert.Contains(name + "报", baoming);
        Assert.DoesNotContain(name + "开", baoming);
        Assert.Contains(name + "开", (await b.Get(B + "quick_query/baoming.aspx?t=bid")).Text);
        Assert.DoesNotContain(name, (await b.Get(B + "quick_query/baoming.aspx?t=x")).Text);
        Assert.Contains(name + "过", (await b.Get(B + "quick_query/passed.aspx")).Text);
        Assert.Equal(200, (int)(await b.Get(B + $"quick_query/update_bid.aspx?id={old}&isbid=x")).Status);
        Assert.Contains(name + "过", (await b.Get(B + "quick_query/passed.aspx")).Text);
        await b.Get(B + $"quick_query/update_bid.aspx?id={old}&isbid=1");
        Assert.DoesNotContain(name + "过", (await b.Get(B + "quick_query/passed.aspx")).Text);
    }

    [Fact]
    public async Task ProgressEntryIsSavedAndClosesThePopup()
    {
        var b = new Browser();
        var id = await NewBid(b, "进" + U());
        var page = await b.Get(B + "process.aspx?id=" + id);
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), page.Value("txt_date"));
        Assert.NotNull(page.Doc.QuerySelector("#ddl_procstep option"));
        page = await b.Post(page, "btn_save", new() { ["ddl_per"] = "50", ["txt_note"] = "备注" });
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
        var pop = await Json(b, B + $"pop_project.aspx?t=get&page=1&limit=2&key={name}&field=x;y&order=asc");
        Assert.Equal(3, pop.GetProperty("count").GetInt32());
        Assert.Equal(name + "1", pop.GetProperty("data")[0].GetProperty("projname").GetString());
        var sln = await Json(b, B + $"sln_lists.aspx?t=getdata&page=2&limit=1&projname={name}");
        Assert.Equal(2, sln.GetProperty("count").GetInt32());
        Assert.Equal(name + "2", sln.GetProperty("data")[0].GetProperty("projname").GetString());
        var flagged = await Json(b, B + $"sln_lists.aspx?t=getdata&page=1&limit=9&field=projname&order=desc&projname={name}&is_jgmoney_finished=1");
        Assert.Equal(0, flagged.GetProperty("count").GetInt32());
        var all = await b.Post(await b.Get(B + "pay_proj_lists.aspx"), "btn_Search", new() { ["txt_projname"] = name });
        Assert.Contains(name + "3", all.Text);
    }

    [Fact]
    public async Task SolutionDataIsEditedAndShownWithPaymentTotals()
    {
        var b = new Browser();
        var name = "执" + U();
        var id = await Won(b, name);
        var edit = await b.Get(B + "sln_detail_edit.aspx?pid=" + id);
        edit = await b.Post(edit, "btn_update", new() { ["realmgr"] = "实" + name, ["builder"] = "施工队", ["dt_sstart"] = Day(0), ["dt_send"] = Day(10), ["realprice"] = "800" });
        Assert.Contains("保存成功", edit.Html);
        var detail = await b.Get(B + "sln_detail.aspx?pid=" + id);
        Assert.Equal("10.00", detail.Doc.GetElementById("sdays").TextContent);
        Assert.Equal(Day(10), detail.Doc.GetElementById("dt_send").TextContent);
        var over = await b.Get(B + "sln_details_edit.aspx?pid=" + id);
        Assert.Equal("施工队", over.Value("builder"));
        over = await b.Post(over, "btn_update", new() { ["bidprice"] = "12345", ["bidcompany"] = "甲公司" });
        Assert.Contains($"sln_details.aspx?pid={id}", over.Html);
        var details = await b.Get(B + "sln_details.aspx?pid=" + id);
        Assert.EndsWith("12,345", details.Doc.GetElementById("bidprice").TextContent);
        Assert.Equal("甲公司", details.Doc.GetElementById("bidcompany").TextContent);
        Assert.Contains("合同额 12345.00，已付 0，未付 12345.00，0%", (await b.Get(B + "sln_details_pay.aspx?pid=" + id)).Text);
        var progress = await b.Post(await b.Get(B + "sln_progress_lists.aspx"), "lb_search", new() { ["txt_projname"] = name });
        Assert.Contains("layui-bg-red", progress.Html);
        Assert.Contains("实" + name, progress.Text);
    }

    [Fact]
    public async Task IntroductionIsSavedFromTheEditor()
    {
        var b = new Browser();
        var id = await Won(b, "介" + U());
        Assert.Equal(200, (int)(await b.Get(B + "sln_detail_intro.edit.aspx?pid=" + id)).Status);
        var note = "<p>介绍 100%</p>";
        var req = new HttpRequestMessage(HttpMethod.Post, Browser.Root + B + $"sln_detail_intro.edit.aspx?t=updatecontent&pid={id}")
        {
            Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["note"] = Uri.EscapeDataString(note) })
        };
        await b.Send(req);
        Assert.Contains(note, (await b.Get(B + "intro.aspx?pid=" + id)).Html);
        Assert.Contains("介绍 100%", (await b.Get(B + "sln_detail_intro.edit.aspx?pid=" + id)).Text);
    }

    [Fact]
    public async Task UploadAnswersWithTheStoredFile()
    {
        var b = new Browser();
        var page = await b.Get(B + "intro.aspx");
        var req = new HttpRequestMessage(HttpMethod.Post, Browser.Root + B + "lay_upload.ashx");
        var form = new MultipartFormDataContent { { new ByteArrayContent("图片内容"u8.ToArray()), "file", "a.png" } };
        req.Content = form;
        var res = await b.Send(req);
        var src = JsonDocument.Parse(res.Html).RootElement.GetProperty("data").GetProperty("src").GetString();
        Assert.Equal("图片内容", (await b.Get(src)).Html);
    }

    [Fact]
    public async Task ListsAndRemovalsIgnoreUnknownRowsAndRejectEmptyIds()
    {
        var b = new Browser();
        Assert.Equal("", (await b.Get(B + "pay_lists.aspx?t=del&ids=999999999,x")).Html);
        Assert.Equal(500, (int)(await b.Get(B + "pay_lists.aspx?t=del&ids=x")).Status);
        Assert.Equal("", (await b.Get(B + "sln_details_log.aspx?t=removelog&id=999999999")).Html);
        Assert.Equal("", (await b.Get(B + "sln_details_log.aspx?pid=x")).Html);
        Assert.Equal("", (await b.Get(B + "pay_detail.aspx?id=999999999")).Doc.GetElementById("projname").TextContent);
        var unbid = await b.Get(B + "unbid_lists.aspx");
        Assert.Matches(@"^\d+$", unbid.Doc.GetElementById("lbl_thisyeartotal").TextContent);
    }

    [Theory]
    [InlineData("docs.aspx", "文档")]
    [InlineData("excel.aspx?url=/bid/a.xlsx", "在线编辑")]
    [InlineData("gantt.aspx", "甘特图")]
    [InlineData("sln_details_progress.aspx", "进度")]
    [InlineData("sln_details_status.aspx", "状态")]
    public async Task ShellPagesRender(string path, string text)
    {
        Assert.Contains(text, (await new Browser().Get(B + path)).Text);
    }

    [Fact]
    public async Task ProjectTabsRenderForAWonBid()
    {
        var b = new Browser();
        var id = await Won(b, "页" + U());
        var year = DateTime.Today.Year;
        var gantt = await b.Get(B + $"sln_details_gantt.aspx?pid={id}");
        Assert.Contains($"year={year - 1}", gantt.Html);
        Assert.Contains($"{year}", gantt.Text);
        foreach (var tab in new[] { "sln_details_file", "sln_details_log", "sln_details_plan", "sln_details_reporting" })
            Assert.Equal(200, (int)(await b.Get(B + $"{tab}.aspx?pid={id}")).Status);
        Assert.Equal(500, (int)(await b.Get(B + $"sln_details_reporting.aspx?pid={id}&tid=x")).Status);
    }

    [Fact]
    public async Task PaymentFormStartsANewRecordForTheUser()
    {
        var b = new Browser();
        await b.Login("/bid/login.aspx");
        var page = await b.Get(B + "pay_new.aspx");
        Assert.True(Guid.TryParse(page.Value("guid"), out _));
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), page.Value("paydate"));
        Assert.NotNull(page.Doc.QuerySelector("input[name=paypurpose2][value=预付款]"));
    }
}
