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
}
