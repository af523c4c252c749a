/*
 * Exercises the edoc, mould and quote applications mostly through their JSON and script answers
 * rather than through HTML forms. Upload posts multipart bodies straight to handler addresses with
 * a part named file, and Json and S read the answers. Listing and RootFolder query the folder tree
 * and its contents. Tests use random folder ids or names made unique by U, so their rows stand
 * apart in the shared database. Where totals matter, tests compare counts before and after rather
 * than absolute numbers.
 */
using System.IO.Compression;
using System.Text.Json;
using Xunit;

namespace Tests;

/// <summary>edoc documents and folders, mould home and attachments, quote Excel templates and uploads, the simple upload popup.</summary>
public class EdocTests
{
    /// <summary>
    /// First 8 hex digits of a new GUID, used to make names unique.
    /// </summary>
    static string U() => Guid.NewGuid().ToString("N")[..8];
    /// <summary>
    /// 3000 bytes of 'x', the payload that every size check below is based on.
    /// </summary>
    static readonly byte[] Bytes3000 = Enumerable.Repeat((byte)'x', 3000).ToArray();

    static async Task<Browser> Login(string app)
    {
        var b = new Browser();
        await b.Login("/" + app + "/login.aspx");
        return b;
    }

    /// <summary>
    /// Builds the multipart body by hand: the extra fields as text parts first, then the data as a
    /// part named file with the given file name; no page is fetched first.
    /// </summary>
    internal static Task<Page> Upload(Browser b, string path, string name, byte[] data, params (string k, string v)[] fields)
    {
        var m = new MultipartFormDataContent();
        foreach (var (k, v) in fields) m.Add(new StringContent(v), k);
        m.Add(new ByteArrayContent(data), "file", name);
        return b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + path) { Content = m });
    }

    static JsonElement Json(Page p) => JsonDocument.Parse(p.Html).RootElement;
    /// <summary>
    /// JsonElement.ToString gives a string's value or a number's raw text, so "0" matches either
    /// form.
    /// </summary>
    static string S(JsonElement e, string k) => e.GetProperty(k).ToString();

    /// <summary>
    /// Parses one page of a folder's listing as a JSON array; the page number defaults to 1.
    /// </summary>
    static async Task<JsonElement[]> Listing(Browser b, int folder, int page = 1) =>
        Json(await b.Get($"/edoc/edoc/ajax/get_folder_and_file.aspx?id={folder}&currentpage={page}")).EnumerateArray().ToArray();

    static async Task<int> RootFolder(Browser b) =>
        Json(await b.Get("/edoc/edoc/ajax_getfolder.aspx?id=0")).EnumerateArray().First(f => S(f, "name") == "公共文档").GetProperty("id").GetInt32();

    [Fact]
    public async Task DocumentIsUploadedIntoAFolderAndListedWithItsSize()
    {
        var b = await Login("edoc");
        // A random id that is not created beforehand, so the listing holds only what this test
        // uploads.
        int folder = Random.Shared.Next(100000, 900000000);
        var name = "doc" + U() + ".txt";
        var r = Json(await Upload(b, $"/edoc/edoc/_upload_file.aspx?id={folder}&note=n", name, Bytes3000));
        Assert.Equal("0", S(r, "errorcode"));
        Assert.Equal(name, S(r, "filename"));
        // 3000 / 1024 ≈ 2.93, shown as 2.9 KB in the upload answer, while the listing's Size field
        // holds 2.
        Assert.Equal("2.9 KB", S(r, "size"));
        Assert.Equal("管理员", S(r, "username"));
        var row = Assert.Single(await Listing(b, folder));
        Assert.Equal(name, S(row, "FolderName"));
        // The listed row carries the id the upload answer returned and is marked as a file.
        Assert.Equal(S(r, "id"), S(row, "id"));
        Assert.Equal("2", S(row, "Size"));
        Assert.Equal("0", S(row, "IsFolder"));
    }

    [Theory]
    [InlineData(false, "a.txt", "5", "请登录后上传")]
    [InlineData(true, "a.exe", "1", "禁止上传此类型文件")]
    public async Task UploadIsRefusedToVisitorsAndForbiddenTypes(bool login, string name, string code, string text)
    {
        // A visitor is refused with code 5 and a logged-in user sending an .exe with code 1;
        // either way nothing is listed.
        var b = login ? await Login("edoc") : new Browser();
        int folder = Random.Shared.Next(100000, 900000000);
        var r = Json(await Upload(b, $"/edoc/edoc/_upload_file.aspx?id={folder}", name, Bytes3000));
        Assert.Equal(code, S(r, "errorcode"));
        Assert.Equal(text, S(r, "errtext"));
        Assert.Empty(await Listing(b, folder));
    }

    [Fact]
    public async Task FolderChildrenComeAsTreeNodesWithTheirPaths()
    {
        // The folder tree is read without logging in.
        var b = new Browser();
        int root = await RootFolder(b);
        // Children are keyed by name, so ToDictionary throws if two children share a name.
        var kids = Json(await b.Get("/edoc/edoc/ajax_getfolder.aspx?id=" + root)).EnumerateArray().ToDictionary(f => S(f, "name"));
        // url is the folder's path from the top folder after a #.
        Assert.Equal("#/公共文档/规章制度", S(kids["规章制度"], "url"));
        Assert.True(kids["规章制度"].GetProperty("isParent").GetBoolean());
        Assert.Equal("#/公共文档/表格下载", S(kids["表格下载"], "url"));
        Assert.False(kids["表格下载"].GetProperty("isParent").GetBoolean());
        Assert.Equal(root.ToString(), S(kids["表格下载"], "pid"));
    }

    [Fact]
    public async Task FolderListsItsFoldersFirstThenItsNewestFiles()
    {
        var b = await Login("edoc");
        int root = await RootFolder(b);
        var names = new[] { "a" + U() + ".txt", "b" + U() + ".txt" };
        foreach (var n in names) await Upload(b, "/edoc/edoc/_upload_file.aspx?id=" + root, n, Bytes3000);
        var rows = await Listing(b, root);
        // The root's two subfolders come first, then files newest first, so the second upload
        // comes before the first.
        Assert.Equal(new[] { "规章制度", "表格下载" }, rows.Take(2).Select(r => S(r, "FolderName")));
        Assert.All(rows.Take(2), r => Assert.Equal("1", S(r, "IsFolder")));
        Assert.Equal(new[] { names[1], names[0] }, rows.Skip(2).Take(2).Select(r => S(r, "FolderName")));
    }

    [Fact]
    public async Task PagerAppearsOnceAFolderHoldsMoreThanAPage()
    {
        var b = await Login("edoc");
        int folder = Random.Shared.Next(100000, 900000000);
        var first = "first" + U() + ".txt";
        await Upload(b, $"/edoc/edoc/_upload_file.aspx?id={folder}", first, Bytes3000);
        // With the first upload this makes 20 files, one full page, and ajax_pagin answers with
        // nothing.
        for (int i = 0; i < 19; i++) await Upload(b, $"/edoc/edoc/_upload_file.aspx?id={folder}", i + ".txt", Bytes3000);
        Assert.Equal("", (await b.Get("/edoc/edoc/ajax/ajax_pagin.aspx?id=" + folder)).Html.Trim());
        // The 21st file brings a pager with a link to page 2 and a last-page link.
        await Upload(b, $"/edoc/edoc/_upload_file.aspx?id={folder}", "last.txt", Bytes3000);
        var pager = (await b.Get("/edoc/edoc/ajax/ajax_pagin.aspx?id=" + folder)).Html;
        Assert.Contains("data-currentpage=2>2<", pager);
        Assert.Contains("末页", pager);
        Assert.Equal(20, (await Listing(b, folder)).Length);
        // Page 1 holds the 20 newest files, so the oldest upload is the only item on page 2.
        Assert.Equal(first, S(Assert.Single(await Listing(b, folder, 2)), "FolderName"));
    }

    /// <summary>
    /// Posts one bid to the bid handler as a JSON object in the obj1 form field, dated the given
    /// number of days from today in yyyy-MM-dd form.
    /// </summary>
    static Task<Page> NewBid(Browser b, string name, int days, string status) =>
        b.Send(new HttpRequestMessage(HttpMethod.Post, Browser.Root + "/bid/bid/ajax/Bid_Handler.ashx?t=add")
        {
            Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["obj1"] = JsonSerializer.Serialize(new Dictionary<string, string> { ["projname"] = name, ["biddate"] = DateTime.Today.AddDays(days).ToString("yyyy-MM-dd"), ["bidstatus"] = status })
            })
        });

    [Fact]
    public async Task HomeCountsBidsAndListsTheOnesDueWithinFifteenDays()
    {
        // A visitor's home page leaves the total label empty.
        Assert.Equal("", (await new Browser().Get("/mould/mould/Home.aspx")).Doc.GetElementById("lbl_total").TextContent);
        var b = await Login("mould");
        // Reads a label's number; int.Parse throws if the label is empty.
        int N(Page p, string id) => int.Parse(p.Doc.GetElementById(id).TextContent);
        var before = await b.Get("/mould/mould/Home.aspx");
        var names = new[] { "近" + U(), "近" + U(), "远" + U() };
        await NewBid(b, names[0], 3, "已中标");
        await NewBid(b, names[1], 10, "");
        await NewBid(b, names[2], 40, "");
        var home = await b.Get("/mould/mould/Home.aspx");
        Assert.Equal("管理员(admin)", home.Doc.GetElementById("lbl_userinfo").TextContent);
        Assert.Equal("总经办", home.Doc.GetElementById("lbl_dept").TextContent);
        // Counts are compared with the page read before, since other tests add bids to the same
        // database: three bids were added, one of them with a status.
        Assert.Equal(N(before, "lbl_total") + 3, N(home, "lbl_total"));
        Assert.Equal(N(before, "lbl_total_bid") + 1, N(home, "lbl_total_bid"));
        // Bids due in 3 and 10 days are listed; the one due in 40 days is not.
        var list = home.Doc.GetElementById("lists").TextContent;
        Assert.Contains(names[0], list);
        Assert.Contains(names[1], list);
        Assert.DoesNotContain(names[2], list);
    }

    [Fact]
    public async Task AttachmentsAreAddedListedAndDeleted()
    {
        var b = await Login("mould");
        // The guid groups this test's attachments; the handler takes it and t from the multipart
        // fields.
        var guid = Guid.NewGuid().ToString();
        const string up = "/mould/mould/ajax/_uploadFile.ashx";
        var one = Json(await Upload(b, up, "one.txt", Bytes3000, ("guid", guid), ("t", "bid")));
        await Upload(b, up, "two.pdf", Bytes3000, ("guid", guid), ("t", "bid"));
        // An .exe upload gets an empty body.
        Assert.Equal("", (await Upload(b, up, "bad.exe", Bytes3000, ("guid", guid))).Html.Trim());
        Assert.Equal("管理员", S(one, "username"));
        Assert.Equal(3000, (await b.Get(S(one, "path"))).Bytes.Length);
        var list = Json(await b.Get(up + "?t=get&guid=" + guid)).EnumerateArray().ToArray();
        Assert.Equal(new[] { "one.txt", "two.pdf" }, list.Select(a => S(a, "filename")).OrderBy(x => x));
        Assert.All(list, a => Assert.Equal("管理员", S(a, "opname")));
        // A delete from a visitor's browser leaves both attachments in place.
        await new Browser().Get(up + "?t=del&id=" + S(one, "id"));
        Assert.Equal(2, Json(await b.Get(up + "?t=get&guid=" + guid)).GetArrayLength());
        await b.Get(up + "?t=del&id=" + S(one, "id"));
        Assert.Equal("two.pdf", S(Assert.Single(Json(await b.Get(up + "?t=get&guid=" + guid)).EnumerateArray()), "filename"));
        // After the delete, the stored file's own address answers 404.
        Assert.Equal(System.Net.HttpStatusCode.NotFound, (await b.Get(S(one, "path"))).Status);
    }

    static async Task<(string id, Page list)> NewTemplate(Browser b, string name, string table)
    {
        var page = await b.Get("/quote/Admin/ExcelTemplate.aspx");
        // txt_add is the add button; the new grid row is then found by its unique name.
        page = await b.Post(page, "txt_add", new() { ["txt_excelname"] = name, ["ddl_tblname"] = table });
        var link = page.Doc.GetElementById("GridView1").QuerySelectorAll("tr").First(r => r.TextContent.Contains(name)).QuerySelector("a");
        // The id is the text after "id=" in the row's first link.
        return (link.GetAttribute("href").Split("id=")[1], page);
    }

    [Fact]
    public async Task TemplatesAreAddedForAUserTable()
    {
        // Template pages are used without logging in.
        var b = new Browser();
        var names = new[] { "模板" + U(), "模板" + U() };
        await NewTemplate(b, names[0], "users_dept");
        var (_, page) = await NewTemplate(b, names[1], "users_roles");
        // The table list also offers excelTemplate.
        Assert.Contains("excelTemplate", page.Doc.GetElementById("ddl_tblname").TextContent);
        var rows = page.Doc.GetElementById("GridView1").QuerySelectorAll("tr").Select(r => r.TextContent).ToArray();
        Assert.Contains(rows, r => r.Contains(names[0]) && r.Contains("users_dept"));
        Assert.Contains(rows, r => r.Contains(names[1]) && r.Contains("users_roles"));
        // The name box is empty again after an add.
        Assert.Equal("", page.Value("txt_excelname") ?? "");
    }

    [Fact]
    public async Task ColumnMappingWritesTheTemplateWorkbook()
    {
        var b = new Browser();
        var name = "模板" + U();
        var (id, _) = await NewTemplate(b, name, "users_dept");
        var page = await b.Get("/quote/Admin/ExcelTemplate_Detail.aspx?id=" + id);
        // Finds the row whose span shows the column, then the input whose id contains box, and
        // returns that input's name so the post can set that control.
        string Box(Page p, string col, string box) => p.Doc.GetElementById("cols").QuerySelectorAll("tr")
            .First(r => r.QuerySelector("span")?.TextContent == col).QuerySelector($"input[id*={box}]").GetAttribute("name");
        // users_dept shows four columns.
        Assert.Equal(4, page.Doc.GetElementById("cols").QuerySelectorAll("span").Length);
        // catname and orderid get Excel headings, and catname's txt_req box is set to 1.
        page = await b.Post(page, "btn_save", new() { [Box(page, "catname", "colexcelname")] = "部门名称", [Box(page, "orderid", "colexcelname")] = "排序", [Box(page, "catname", "txt_req")] = "1" });
        Assert.Equal("部门名称", page.Doc.GetElementById("cols").QuerySelectorAll("tr").First(r => r.QuerySelector("span")?.TextContent == "catname").QuerySelector("input").GetAttribute("value"));
        // The workbook is stored under the template's name with an .xlsx extension, escaped for
        // the URL.
        var xlsx = await b.Get("/quote/template/" + Uri.EscapeDataString(name) + ".xlsx");
        using var zip = new ZipArchive(new MemoryStream(xlsx.Bytes));
        // Headings are written as shared strings, so their text is checked in
        // xl/sharedStrings.xml; GetEntry returns null if that part is absent.
        var strings = new StreamReader(zip.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd();
        Assert.Contains("部门名称", strings);
        Assert.Contains("排序", strings);
        // A non-numeric id shows no columns.
        Assert.Empty((await b.Get("/quote/Admin/ExcelTemplate_Detail.aspx?id=abc")).Doc.GetElementById("cols").QuerySelectorAll("span"));
    }

    [Fact]
    public async Task UploadToDiskAnswersWithTheSavedPath()
    {
        var b = new Browser();
        var r = Json(await Upload(b, "/quote/quote/Ajax/_uploadFileToDisk.ashx", "a&b.xlsx", Bytes3000));
        // The result field holds the HTML-encoded file name, so a&b.xlsx becomes a&amp;b.xlsx.
        Assert.Equal("a&amp;b.xlsx", S(r, "result"));
        // id is the saved file's address; fetching it gives back the 3000 bytes.
        Assert.StartsWith("/quote/uploads/", S(r, "id"));
        Assert.Equal(3000, (await b.Get(S(r, "id"))).Bytes.Length);
        // An .exe gets an empty body.
        Assert.Equal("", (await Upload(b, "/quote/quote/Ajax/_uploadFileToDisk.ashx", "x.exe", Bytes3000)).Html.Trim());
    }

    [Fact]
    public async Task SimpleUploadHandsTheFileToTheOpener()
    {
        var b = new Browser();
        var page = await b.Get("/mould/SimlpeUploadFile.aspx?cid=c1");
        var done = await b.Post(page, "Button1", null, new() { ["f"] = ("contract.pdf", Bytes3000) });
        // The script passes the cid, a div_ id of 12 digits, the saved path and the file name to
        // the opener, then closes the window; the path group is fetched next.
        var m = System.Text.RegularExpressions.Regex.Match(done.Html, @"window\.opener\.AddAttach\('c1','div_\d{12}','([^']+)','contract\.pdf'\); self\.close\(\);");
        Assert.True(m.Success, done.Html);
        Assert.Equal(3000, (await b.Get(m.Groups[1].Value)).Bytes.Length);
        var bad = await b.Post(await b.Get("/mould/SimlpeUploadFile.aspx?cid=c1"), "Button1", null, new() { ["f"] = ("x.exe", Bytes3000) });
        // An .exe is refused with a message and no AddAttach call.
        Assert.Contains("禁止上传.exe类型的文件", bad.Html);
        Assert.DoesNotContain("AddAttach", bad.Html);
    }
}
