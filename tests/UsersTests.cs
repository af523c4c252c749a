/*
 * Checks sign-in on the Helpdesk and Car login pages, and the validator on an empty login. It also
 * checks that visitors and logged-out users are sent from an admin page to deny.aspx, and
 * exercises role add and delete and the user query on Dotnet admin pages.
 */
using Xunit;

namespace Tests;

/// <summary>Log in and out, the admin guard, roles and the user query (Dotnet, Helpdesk, Car).</summary>
public class UsersTests
{
    [Theory]
    [InlineData("/Helpdesk/login.aspx")]
    [InlineData("/Car/Car/login.aspx")]
    public async Task LoginSendsAdminOnAndRejectsWrongPassword(string login)
    {
        var b = new Browser();
        // The failed attempt and the good one share a Browser, so a rejected login does not block
        // a later one.
        var wrong = await b.Login(login, "admin", "nope");
        Assert.Contains("用户名或者密码错误", wrong.Html);
        var ok = await b.Login(login);
        Assert.EndsWith("default.aspx", ok.Url.AbsolutePath);
        Assert.DoesNotContain("用户名或者密码错误", ok.Html);
    }

    [Fact]
    public async Task EmptyLoginIsStoppedByTheValidators()
    {
        var b = new Browser();
        var page = await b.Login("/Helpdesk/login.aspx", "", "");
        Assert.Contains("请输入用户名", page.Doc.GetElementById("RequiredFieldValidator2").TextContent);
        // The validator's style must not hide its message.
        Assert.DoesNotContain("hidden", page.Doc.GetElementById("RequiredFieldValidator2").GetAttribute("style") ?? "");
    }

    [Fact]
    public async Task AdminPageLetsAdminInAndSendsOthersToDenyAfterLogout()
    {
        var b = new Browser();
        var visitor = await b.Get("/Helpdesk/Admin/DB_Tool.aspx");
        Assert.EndsWith("/Helpdesk/deny.aspx", visitor.Url.AbsolutePath);
        // ReturnUrl is escaped, so after login the browser lands back on the admin page.
        var admin = await b.Login("/Helpdesk/login.aspx?ReturnUrl=" + Uri.EscapeDataString("/Helpdesk/Admin/DB_Tool.aspx"));
        Assert.EndsWith("/Helpdesk/Admin/DB_Tool.aspx", admin.Url.AbsolutePath);
        var home = await b.Get("/Helpdesk/logout.aspx");
        Assert.EndsWith("/Helpdesk/default.aspx", home.Url.AbsolutePath);
        var again = await b.Get("/Helpdesk/Admin/DB_Tool.aspx");
        Assert.EndsWith("/Helpdesk/deny.aspx", again.Url.AbsolutePath);
    }

    [Fact]
    public async Task RoleIsAddedListedAndDeleted()
    {
        var b = new Browser();
        // Eight GUID characters give a role name no other run shares.
        var name = "role" + Guid.NewGuid().ToString("N")[..8];
        var page = await b.Get("/Dotnet/Admin/Users_Role.aspx");
        page = await b.Post(page, "btn_add", new() { ["txt_catname"] = name });
        var box = page.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(name)).QuerySelector("input[name=hf_ids]");
        box.SetAttribute("checked", "checked");
        // Posts back through the delete link, with the new role's checkbox ticked.
        page = await b.PostBack(page, "lb_delete");
        Assert.DoesNotContain(name, page.Html);
    }

    [Fact]
    public async Task QueryShowsTheUsersOfARoleAndOfADepartment()
    {
        var b = new Browser();
        var page = await b.Get("/Dotnet/Admin/Users_Query.aspx?name=administrators");
        Assert.Contains("admin", page.Doc.GetElementById("GridView1").TextContent);
        // The regex allows any whitespace around the count of one member.
        Assert.Matches(@"共\s*1\s*人", page.Text);
        page = await b.Get("/Dotnet/Admin/Users_Query.aspx?t=dept&name=" + Uri.EscapeDataString("总经办"));
        Assert.Contains("管理员", page.Doc.GetElementById("GridView1").TextContent);
    }
}
