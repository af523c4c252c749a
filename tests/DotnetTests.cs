/*
 * Drives the Dotnet admin pages, the Book profile page and the profile image upload through
 * Browser. Each test makes its own users or departments, with names made unique by Uniq, so tests
 * can share one database. The helpers chain together: Admin logs in, AddUser posts the edit form
 * and then finds the new id through Search and Uids, and AddDept reads the new id off the
 * department grid. Xlsx and Bmp build upload files in memory, and XlsxText reads back an exported
 * workbook. Most tests post the page an earlier call returned, so each post carries that page's
 * current form state.
 */
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests;

/// <summary>Dotnet user administration (import/export, roles, departments, users, pinyin, avatar), Book profile, profile images.</summary>
public class DotnetTests
{
    const string A = "/Dotnet/Admin/";

    /// <summary>
    /// Appends the first 8 hex digits of a new GUID to the prefix, so names from repeated runs do
    /// not collide.
    /// </summary>
    static string Uniq(string p) => p + Guid.NewGuid().ToString("N")[..8];

    static async Task<Browser> Admin()
    {
        var b = new Browser();
        await b.Login("/Dotnet/login.aspx");
        return b;
    }

    /// <summary>
    /// Fresh GET of the list, then the search button with both filters; an empty string is still
    /// sent and leaves that filter blank.
    /// </summary>
    static async Task<Page> Search(Browser b, string name, string dept = "")
    {
        var page = await b.Get(A + "users_lists.aspx");
        return await b.Post(page, "btnsearch", new() { ["txt_username"] = name, ["ddl_dept"] = dept });
    }

    /// <summary>
    /// Ids come from the hf_ids hidden inputs in page order, which the ordered Assert.Equal checks
    /// below rely on.
    /// </summary>
    static string[] Uids(Page list) => list.Doc.QuerySelectorAll("input[name=hf_ids]").Select(e => e.GetAttribute("value")).ToArray();

    static async Task<string> AddUser(Browser b, string name, string dept = "", string display = "", string pwd = "123456")
    {
        var page = await b.Get(A + "users_edituser.aspx");
        page = await b.Post(page, "add", new() { ["username"] = name, ["password"] = pwd, ["department"] = dept, ["displayname"] = display });
        Assert.Contains("添加成功", page.Html);
        // Single throws unless the name search finds exactly one user, so the name must match only
        // this user.
        return Uids(await Search(b, name)).Single();
    }

    /// <summary>A user (password 123456) added through users_edituser, given a role through SetRight where one is named.</summary>
    internal static async Task UserInRole(string name, string dept, string display, string role = null)
    {
        var b = await Admin();
        var uid = await AddUser(b, name, dept, display);
        // SetRight is posted with ctlRoles set to the role name; without a role the user is left
        // as added.
        if (role != null) await b.Post(await b.Get(A + "SetRight.aspx?id=" + uid), "Button1", new() { ["ctlRoles"] = role });
    }

    static async Task<string> AddDept(Browser b, string name, int order)
    {
        var page = await b.Get(A + "Users_Dept.aspx");
        page = await b.Post(page, "btn_add", new() { ["txt_catname"] = name, ["txt_orderid"] = order.ToString() });
        // The id is read from the first table row whose text contains the name, so the name must
        // not appear in an earlier row.
        return page.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(name)).QuerySelector("input[name=hf_ids]").GetAttribute("value");
    }

    /// <summary>
    /// Builds a minimal xlsx package with content types, package and workbook relationships, one
    /// workbook and one sheet whose cells are inline strings, so no shared-strings part is needed.
    /// </summary>
    static byte[] Xlsx(params string[][] rows)
    {
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            void Add(string name, string xml)
            {
                using var w = new StreamWriter(zip.CreateEntry(name).Open());
                w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml);
            }
            const string R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            const string M = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string T = "application/vnd.openxmlformats-", P = "http://schemas.openxmlformats.org/package/2006/";
            Add("[Content_Types].xml", $"<Types xmlns=\"{P}content-types\"><Default Extension=\"rels\" ContentType=\"{T}package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                + $"<Override PartName=\"/xl/workbook.xml\" ContentType=\"{T}officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"{T}officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Add("_rels/.rels", $"<Relationships xmlns=\"{P}relationships\"><Relationship Id=\"r1\" Type=\"{R}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Add("xl/workbook.xml", $"<workbook xmlns=\"{M}\" xmlns:r=\"{R}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"r1\"/></sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{P}relationships\"><Relationship Id=\"r1\" Type=\"{R}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // Rows are numbered from 1, and each cell's column letter is 'A' plus its index; for
            // example, the third cell of the second row is C2. A single letter covers the 13
            // header columns, A to M.
            var data = string.Concat(rows.Select((r, i) => $"<row r=\"{i + 1}\">" + string.Concat(r.Select((c, j) => $"<c r=\"{(char)('A' + j)}{i + 1}\" t=\"inlineStr\"><is><t>{c}</t></is></c>")) + "</row>"));
            Add("xl/worksheets/sheet1.xml", $"<worksheet xmlns=\"{M}\"><sheetData>{data}</sheetData></worksheet>");
        }
        // The archive is disposed before ToArray, so its central directory is already in the
        // bytes; leaveOpen keeps the stream readable.
        return ms.ToArray();
    }

    static string XlsxText(byte[] xlsx)
    {
        using var zip = new ZipArchive(new MemoryStream(xlsx));
        // All XML parts are joined into one string, so a Contains check finds text in any sheet or
        // shared-strings part.
        return string.Concat(zip.Entries.Where(e => e.FullName.EndsWith(".xml")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
    }

    static byte[] Bmp(int w, int h)
    {
        // A BMP is a 14-byte file header plus a 40-byte info header, then 4 bytes per pixel;
        // Bmp(2, 2) is 54 + 16 = 70 bytes.
        int size = 54 + w * h * 4;
        var b = new byte[size];
        Encoding.ASCII.GetBytes("BM").CopyTo(b, 0);
        void I(int at, int v) => BitConverter.GetBytes(v).CopyTo(b, at);
        // Writes little-endian ints at the header offsets: file size, pixel data offset 54, info
        // header size 40, width and height; then 1 plane and 32 bits per pixel.
        I(2, size); I(10, 54); I(14, 40); I(18, w); I(22, h); b[26] = 1; b[28] = 32;
        // Pixel bytes follow a fixed pattern, so two calls with the same size give equal arrays,
        // which the image test compares.
        for (int i = 54; i < size; i++) b[i] = (byte)(i * 7);
        return b;
    }

    /// <summary>
    /// The 13 import column headings, in the order Row fills the cells.
    /// </summary>
    static readonly string[] Headers = "用户名,密码,显示名,员工号,电话,传真,邮件,职务,部门,私人手机,性别,公司组织,自我简介".Split(',');

    /// <summary>
    /// Pads a row to 13 cells with empty strings, so three values get ten blanks; more than 13
    /// values make Enumerable.Repeat throw.
    /// </summary>
    static string[] Row(params string[] c) => c.Concat(Enumerable.Repeat("", 13 - c.Length)).ToArray();

    [Fact]
    public async Task ImportCreatesUsersWithOrWithoutPassword()
    {
        var b = await Admin();
        string u1 = Uniq("imp"), u2 = Uniq("imp");
        var page = await b.Get(A + "Import_Data.aspx?types=users");
        // Posting with no file must not report success.
        var nofile = await b.Post(page, "Button1");
        Assert.DoesNotContain("操作成功", nofile.Html);
        var file = Xlsx(Headers, Row(u1, "pw1", "甲"), Row(u2, "", "乙"));
        // The same workbook under a .aspx name is turned away, so the check goes by file name, not
        // content.
        Assert.Contains("只能导入 Excel 文件", (await b.Post(page, "Button1", null, new() { ["FileUpload1"] = ("users.aspx", file) })).Html);
        page = await b.Post(page, "Button1", null, new() { ["FileUpload1"] = ("users.xlsx", file) });
        Assert.Contains("操作成功，如果新用户未设置密码，系统将统一重置为123456", page.Html);
        Assert.DoesNotContain("用户名或者密码错误", (await new Browser().Login("/Dotnet/login.aspx", u1, "pw1")).Html);
        // The user imported with an empty password logs in with the default password named in the
        // success message.
        Assert.DoesNotContain("用户名或者密码错误", (await new Browser().Login("/Dotnet/login.aspx", u2, "123456")).Html);
    }

    [Fact]
    public async Task ExportGivesAnXlsxThatImportReadsBack()
    {
        var b = await Admin();
        var name = Uniq("exp");
        await AddUser(b, name);
        var page = await b.Get(A + "User_Export_Data.aspx?types=users");
        var file = await b.Post(page, "Button1");
        // After redirects the response comes from an .xlsx address, and its bytes are kept on the
        // Page.
        Assert.EndsWith(".xlsx", file.Url.AbsolutePath);
        var text = XlsxText(file.Bytes);
        Assert.Contains("密码", text);
        Assert.Contains(name, text);
        page = await b.Get(A + "Import_Data.aspx?types=users");
        // The exported bytes go straight back into the import form.
        page = await b.Post(page, "Button1", null, new() { ["FileUpload1"] = ("users.xlsx", file.Bytes) });
        Assert.Contains("操作成功", page.Html);
    }

    static async Task<string[]> Roles(Browser b, string uid) =>
        (await b.Get(A + "SetRight.aspx?id=" + uid)).Doc.QuerySelectorAll("#ctlRoles_rightlstbox option").Select(o => o.TextContent).OrderBy(s => s).ToArray();

    [Fact]
    public async Task RolesAreSetForOneUserAndAddedOrResetForMany()
    {
        var b = await Admin();
        string u1 = await AddUser(b, Uniq("r")), u2 = await AddUser(b, Uniq("r"));
        var page = await b.Get(A + "SetRight.aspx?id=" + u1);
        // Roles go in ctlRoles as one semicolon-separated string.
        page = await b.Post(page, "Button1", new() { ["ctlRoles"] = "audit;supporter" });
        Assert.Contains("操作成功", page.Html);
        Assert.Equal(new[] { "audit", "supporter" }, await Roles(b, u1));
        // The uids list holds a non-numeric entry; the post still succeeds for the two real ids.
        page = await b.Get(A + $"SetRight.aspx?uids={u1},{u2},x");
        page = await b.Post(page, "Button1", new() { ["ctlRoles"] = "xjsupporter" });
        Assert.Contains("操作成功,您可以点击具体用户的角色来查看效果", page.Html);
        // Button1 adds roles: u1 keeps its two roles and gains the new one, while u2 gets only the
        // new one.
        Assert.Equal(new[] { "audit", "supporter", "xjsupporter" }, await Roles(b, u1));
        Assert.Equal(new[] { "xjsupporter" }, await Roles(b, u2));
        page = await b.Get(A + $"SetRight.aspx?uids={u1},{u2}");
        // The reset button replaces every listed user's roles with the posted ones.
        page = await b.Post(page, "reset", new() { ["ctlRoles"] = "audit" });
        Assert.Equal(new[] { "audit" }, await Roles(b, u1));
        Assert.Equal(new[] { "audit" }, await Roles(b, u2));
    }

    [Fact]
    public async Task UsersAreMovedToADepartment()
    {
        var b = await Admin();
        var dept = Uniq("部门");
        await AddDept(b, dept, 1);
        string u1 = await AddUser(b, Uniq("m")), u2 = await AddUser(b, Uniq("m"));
        var page = await b.Get(A + "User_MoveDept.aspx?uids=abc");
        // A non-numeric id list must not report success.
        Assert.DoesNotContain("操作成功", (await b.Post(page, "Button1", new() { ["ddl_dept"] = dept })).Html);
        page = await b.Get(A + $"User_MoveDept.aspx?uids={u1},{u2}");
        page = await b.Post(page, "Button1", new() { ["ddl_dept"] = dept });
        Assert.Contains("操作成功", page.Html);
        // A search by department returns both users in the order they were added.
        Assert.Equal(new[] { u1, u2 }, Uids(await Search(b, "", dept)));
    }

    [Fact]
    public async Task DepartmentsAreAddedReorderedAndDeleted()
    {
        var b = await Admin();
        string d1 = Uniq("部门"), d2 = Uniq("部门");
        // High order numbers keep both departments apart from the existing ones.
        string id1 = await AddDept(b, d1, 5000), id2 = await AddDept(b, d2, 5001);
        var page = await b.Get(A + "Users_Dept.aspx");
        string Order(Page p, string d) => p.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(d)).QuerySelector("input[type=text]").GetAttribute("name");
        // A postback to lb_update_order with the rows' order boxes set to 5003 and 5002 must put
        // d2 before d1 in the returned grid.
        page = await b.Post(page, null, new() { ["__EVENTTARGET"] = "lb_update_order", [Order(page, d1)] = "5003", [Order(page, d2)] = "5002" });
        Assert.True(page.Html.IndexOf(d2) < page.Html.IndexOf(d1));
        // Overriding hf_ids with one value replaces every hf_ids field on the page; an unknown id
        // deletes nothing.
        page = await b.Post(page, null, new() { ["__EVENTTARGET"] = "lb_delete", ["hf_ids"] = "x" });
        Assert.Contains(d1, page.Html);
        // A comma-separated id list deletes both departments in one postback.
        page = await b.Post(page, null, new() { ["__EVENTTARGET"] = "lb_delete", ["hf_ids"] = id1 + "," + id2 });
        Assert.DoesNotContain(d1, page.Html);
        Assert.DoesNotContain(d2, page.Html);
    }

    [Theory]
    [InlineData("users_dept_reset.aspx")]
    [InlineData("userdeptreset.aspx")]
    public async Task DepartmentsAreRebuiltFromUsers(string path)
    {
        var b = await Admin();
        // Snapshot of each department's name (second cell) and order box value, skipping the
        // header row, so anything the rebuild drops can be restored.
        var before = (await b.Get(A + "Users_Dept.aspx")).Doc.QuerySelectorAll("#GridView1 tr").Skip(1)
            .Select(r => (r.Children[1].TextContent.Trim(), r.QuerySelector("input[type=text]").GetAttribute("value"))).ToList();
        string dept = Uniq("部门"), orphan = Uniq("部门");
        // One department exists only through a user, the other only in the department table.
        await AddUser(b, Uniq("d"), dept);
        await AddDept(b, orphan, 1);
        var page = await b.Get(A + path);
        page = await b.Post(page, "Button2");
        Assert.Contains("操作成功", page.Html);
        var after = (await b.Get(A + "Users_Dept.aspx")).Html;
        Assert.Contains(dept, after);
        // The rebuild keeps departments that users refer to and drops ones with no users.
        Assert.DoesNotContain(orphan, after);
        // Departments lost in the rebuild are added back with their old order, so later tests on
        // the shared database see the same list. A name counts as present when it appears as
        // ">name<" in the HTML.
        foreach (var (name, order) in before.Where(d => !after.Contains(">" + d.Item1 + "<")))
            await AddDept(b, name, int.Parse(order));
    }

    [Fact]
    public async Task UserIsAddedEditedAndDeleted()
    {
        var b = await Admin();
        var name = Uniq("e");
        var uid = await AddUser(b, name, "", "旧名");
        var page = await b.Get(A + "users_edituser.aspx");
        // Adding a second user with the same name must be refused.
        page = await b.Post(page, "add", new() { ["username"] = name, ["password"] = "x" });
        Assert.Contains("用户名存在", page.Html);
        page = await b.Get(A + "users_edituser.aspx?id=" + uid);
        Assert.Equal("旧名", page.Value("displayname"));
        // ismgr is sent as checked, while issec is sent only if the loaded page had it checked;
        // image_small carries quote characters to test how the value is written into script.
        page = await b.Post(page, "update", new() { ["displayname"] = "新名", ["email"] = "n@example.com", ["ismgr"] = "on", ["image_small"] = "a');x('" });
        Assert.Contains("更新成功", page.Html);
        page = await b.Get(A + "users_edituser.aspx?id=" + uid);
        Assert.Equal("新名", page.Value("displayname"));
        Assert.Equal("n@example.com", page.Value("email"));
        Assert.Equal((true, false), (page.Doc.GetElementById("ismgr").HasAttribute("checked"), page.Doc.GetElementById("issec").HasAttribute("checked")));
        // The raw value must not appear inside a ResetImg call on the reloaded page.
        Assert.DoesNotContain("ResetImg('a');x('", page.Html);
        page = await b.Post(page, "del");
        // After deletion the form comes back with no username value.
        Assert.Equal("", page.Value("username") ?? "");
        Assert.Empty(Uids(await Search(b, name)));
    }

    [Fact]
    public async Task ListSearchesByNameAndDepartmentAndDeletes()
    {
        var b = await Admin();
        var dept = Uniq("部门");
        await AddDept(b, dept, 1);
        string n1 = Uniq("l"), n2 = Uniq("l");
        string u1 = await AddUser(b, n1, dept), u2 = await AddUser(b, n2, dept);
        Assert.Equal(new[] { u1, u2 }, Uids(await Search(b, "", dept)));
        var page = await Search(b, n2);
        Assert.Equal(new[] { u2 }, Uids(page));
        // A delete postback with an empty id list must not report success.
        Assert.DoesNotContain("操作成功", (await b.Post(page, null, new() { ["__EVENTTARGET"] = "btn_del", ["hf_ids"] = "" })).Html);
        page = await b.Post(page, null, new() { ["__EVENTTARGET"] = "btn_del", ["hf_ids"] = u1 + "," + u2 });
        Assert.Contains("操作成功", page.Html);
        Assert.Empty(Uids(await Search(b, "", dept)));
    }

    [Fact]
    public async Task PinyinInitialsAreRebuilt()
    {
        var b = await Admin();
        string u1 = await AddUser(b, Uniq("py"), "", "张三"), u2 = await AddUser(b, Uniq("py"), "", "李四");
        // Before the rebuild, a search by initials does not find the new user.
        Assert.DoesNotContain(u1, Uids(await Search(b, "zs")));
        var page = await b.Get(A + "xfpinyin.aspx");
        Assert.Contains("操作成功", (await b.Post(page, "btn_fix_pin")).Html);
        // After btn_fix_pin, the search matches users by the initials of their display names.
        Assert.Contains(u1, Uids(await Search(b, "zs")));
        Assert.Contains(u2, Uids(await Search(b, "ls")));
    }

    [Fact]
    public async Task AvatarIsUploadedAndCropped()
    {
        // No login: the avatar pages are used by a browser without a session.
        var b = new Browser();
        var page = await b.Get(A + "upload.aspx");
        // Without a file the post stays on upload.aspx.
        Assert.EndsWith("upload.aspx", (await b.Post(page, "Button1")).Url.AbsolutePath);
        page = await b.Post(page, "Button1", null, new() { ["f"] = ("me.bmp", Bmp(300, 240)) });
        Assert.EndsWith("upload2.aspx", page.Url.AbsolutePath);
        var big = page.Doc.GetElementById("orgin").GetAttribute("src");
        Assert.StartsWith("/Dotnet/uploads/", big);
        // The crop box runs from (10, 20) to (110, 120), a 100 by 100 square.
        page = await b.Post(page, "Button1", new() { ["x1"] = "10", ["y1"] = "20", ["x2"] = "110", ["y2"] = "120" });
        var m = Regex.Match(page.Html, @"window\.opener\.ResetImg\('([^']+)','([^']+)'\)");
        Assert.True(m.Success);
        // The script calls ResetImg with the cropped image first and the uploaded original second.
        Assert.Equal(big, m.Groups[2].Value);
        var small = (await b.Get(m.Groups[1].Value)).Bytes;
        // 0xFF 0xD8 is the JPEG start-of-image marker, so the cropped image comes back as JPEG
        // although a BMP was uploaded.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, small[..2]);
    }

    [Fact]
    public async Task ProfileIsShownAndUpdatedForItsUserOnly()
    {
        // A visitor without a session is redirected to the Book login.
        var visitor = await new Browser().Get("/Book/myProfile.aspx");
        Assert.EndsWith("/Book/login.aspx", visitor.Url.AbsolutePath);
        var name = Uniq("p");
        // An admin browser creates the user, who then logs in with a separate browser holding only
        // its own cookies.
        await AddUser(await Admin(), name, "", "读者", "pw");
        var b = new Browser();
        await b.Login("/Book/login.aspx", name, "pw");
        var page = await b.Get("/Book/myProfile.aspx");
        Assert.Equal(name, page.Value("username"));
        page = await b.Post(page, "submit", new() { ["txt_displayname"] = "新读者", ["tel"] = "12345" });
        Assert.Contains("更新成功", page.Html);
        page = await b.Get("/Book/myProfile.aspx");
        Assert.Equal("新读者", page.Value("txt_displayname"));
        Assert.Equal("12345", page.Value("tel"));
    }

    [Fact]
    public async Task ImagesAreUploadedToAProjectByLoggedInUsers()
    {
        var b = new Browser();
        // The image page first sends visitors to the profile login.
        Assert.EndsWith("/profile/login.aspx", (await b.Get("/profile/profile/add_image.aspx?pid=7")).Url.AbsolutePath);
        await b.Login("/profile/login.aspx");
        var page = await b.Get("/profile/profile/add_image.aspx?pid=7");
        // Control names carry the master page prefix because the form fields are rendered inside
        // ContentPlaceHolder1.
        page = await b.Post(page, "ctl00$ContentPlaceHolder1$Button1", null, new()
        {
            ["ctl00$ContentPlaceHolder1$FileUpload1"] = ("a.png", Bmp(2, 2)),
            ["ctl00$ContentPlaceHolder1$FileUpload2"] = ("b.txt", Encoding.UTF8.GetBytes("not a picture")),
            ["ctl00$ContentPlaceHolder1$FileUpload3"] = ("c.JPG", Bmp(2, 2)),
        });
        // The response script sends the parent frame to the project's image list.
        Assert.Contains("parent.location.href='sln_details_img.aspx?pid=7'", page.Html);
        page = await b.Get("/profile/profile/sln_details_img.aspx?pid=7");
        var images = page.Doc.QuerySelectorAll("img").Select(i => i.GetAttribute("src")).ToArray();
        Assert.Contains(images, src => src.EndsWith(".png"));
        // c.JPG is listed with a lower-case .jpg extension.
        Assert.Contains(images, src => src.EndsWith(".jpg"));
        // The first listed image must hold exactly the uploaded bitmap bytes, so the file is
        // stored unchanged.
        Assert.Equal(Bmp(2, 2), (await b.Get(images[0])).Bytes);
        Assert.Equal("add_image.aspx?pid=7", page.Doc.QuerySelector("iframe").GetAttribute("src"));
    }
}
