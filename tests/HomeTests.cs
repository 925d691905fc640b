/*
 * Loads the home page and checks its lists, class blocks and footer against the seeded data. It
 * then checks that the search form redirects to search.aspx.
 */
using System;
using System.Linq;
using System.Net;
using Xunit;

[Collection("site")]
public class HomeTests : SiteTest
{
    public HomeTests(SiteFixture site) : base(site) { }

    [Fact]
    public void HomePageShowsItsListsAndSearchLeadsToSearchPage()
    {
        var v = NewVisitor();
        // Gives message 12 a tagged title for this one request, restored in finally, to check that
        // guestbook titles are HTML-encoded.
        site.Execute("update lb_guestbook set title=$a where title='留言12'", "<u>留言12</u>");
        string page;
        try { page = v.Get("index.aspx"); }
        finally { site.Execute("update lb_guestbook set title='留言12' where title=$a", "<u>留言12</u>"); }
        Assert.Contains("guest.aspx target='_blank'>&lt;u&gt;留言12&lt;/u&gt;</a>", page);
        Assert.Contains("<title>新闻网</title>", page);
        foreach (var text in new[] { "滚动公告测试", "class.aspx?classid=1>国内新闻</a>", "alt='友情站点'", "href='http://friend.example/'", "版权所有测试", "checkSearchEmpty()" })
            Assert.Contains(text, page);
        // 每个类别的区块列出本类已审核的首页新闻
        var blocks = page.Split("<SPAN class='lframe-t-text'>").Skip(1).ToDictionary(b => b[..b.IndexOf('<')], b => b[..b.IndexOf("</TABLE><br>")]);
        // Each class block lists only that class's checked home-page articles.
        Assert.Contains("国内头条", blocks["国内新闻"]);
        Assert.Contains("国际要闻", blocks["国际新闻"]);
        Assert.DoesNotContain("国际要闻", blocks["国内新闻"]);
        Assert.DoesNotContain("未审核的新闻", page);
        // 最新新闻只列 8 条 (Jet 的 select top 8)
        Assert.Contains("分页新闻19", page);
        // The three recent checked articles plus 23 down to 19 fill the eight slots; the unchecked
        // article is left out, so 18 does not fit.
        Assert.DoesNotContain("分页新闻18", page);

        v.Post("index.aspx", ("ddl_className", "2"), ("keyWord", "要闻"), ("Submit", "搜索"));
        Assert.Equal(HttpStatusCode.Found, v.Last.StatusCode);
        var location = v.Last.Headers.Location.OriginalString;
        // The keyword arrives percent-encoded as UTF-8 in key, next to the chosen classid.
        Assert.Equal("/search.aspx?classid=2&key=%e8%a6%81%e9%97%bb", location);
    }
}
