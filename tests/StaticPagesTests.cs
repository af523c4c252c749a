using Xunit;

namespace Tests;

public class StaticPagesTests
{
    [Theory]
    [InlineData("/Vote/deny.aspx", "没有权限")]
    [InlineData("/Dotnet/Admin/About_Intro.aspx", "关于本系统")]
    [InlineData("/profile/profile/pop_area.aspx", "选择区域")]
    public async Task PageRenders(string path, string text)
    {
        var page = await new Browser().Get(path);
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
        Assert.Contains(text, page.Html);
    }

    // README's addresses: an app's own opens its default page, else its login page. Once every app is loaded, a saved
    // web.config (Mono restarts the app) leaves all of them answering, and so does the web server's end: the start
    // brings it back.
    [Fact]
    public async Task AppAddressesOpenAndOutliveAnAppRestartAndTheServersEnd()
    {
        var first = new (string path, string text)[]
        {
            ("/Appform/", "登录"), ("/Book/", "登录"), ("/Car/", "欢迎"), ("/Dotnet/", "登录"), ("/Helpdesk/", "欢迎"),
            ("/ServiceDesk/", "登录"), ("/bid/", "投标管理"), ("/edoc/", "登录"), ("/mould/", "登录"), ("/profile/", "登录"),
            ("/oa/admin/UserTb_ad.aspx", "同步AD用户"), ("/quote/Admin/ExcelTemplate.aspx", "导入模板"),
            ("/Worklog/getpassword.aspx", "找回密码"), ("/Vote/deny.aspx", "没有权限"), ("/Portal/Portal/Binn.ashx?id=0&guid=x", "Binn"),
        };
        foreach (var (path, text) in first)
        {
            var page = await new Browser().Get(path);
            Assert.True(page.Html.Contains(text), path);
        }
        async Task AllAnswer()
        {
            foreach (var (path, text) in first)
            {
                await AdMailTests.Until(() => new Browser().Get(path), text);
            }
        }
        var config = Path.Combine(AdMailTests.Root, "src/Car/web.config");
        File.WriteAllText(config, File.ReadAllText(config));
        await AllAnswer();
        System.Diagnostics.Process.Start("pkill", "-KILL -f fastcgi-mono-server4").WaitForExit();
        await AllAnswer();
    }
}
