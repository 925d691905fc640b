/*
 * Follows class.aspx and search.aspx through their pagers, and checks what show.aspx displays and
 * what hit.aspx counts. The expected values come from SiteFixture's 23 paged articles in class 3
 * and its four other articles.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class NewsTests : SiteTest
{
    public NewsTests(SiteFixture site) : base(site) { }

    // 列表中的新闻标题 (Link 写出的链接)
    static string Titles(string page) =>
        string.Join(" ", Regex.Matches(page, "target=_blank>([^<]+)</a>").Select(m => m.Groups[1].Value.Replace("分页新闻", "")));

    /// <summary>
    /// Picks out the 'page X of Y' text that the pager writes.
    /// </summary>
    static string Pages(string page) => Regex.Match(page, "第\\d+页/共\\d+页").Value;

    [Fact]
    public void ClassPagesThroughItsCheckedNews()
    {
        var v = NewVisitor();
        var page = v.Get("class.aspx?classid=3");
        Assert.Contains("<title>分页类别</title>", page);
        // Ten articles to a page, newest first: the 23 articles make three pages, holding 23–14,
        // 13–04 and 03–01.
        Assert.Equal("23 22 21 20 19 18 17 16 15 14", Titles(page));
        Assert.Equal("第1页/共3页", Pages(page));
        Assert.Contains("src='pic/logo.gif' alt='友情站点'", page);
        // Starting from page 1, Linkbutton3 gives page 2, then Linkbutton4 gives page 3,
        // Linkbutton2 gives page 2 and btnFirst gives page 1.
        page = v.Post("class.aspx?classid=3", ("__EVENTTARGET", "Linkbutton3"));
        Assert.Equal(("13 12 11 10 09 08 07 06 05 04", "第2页/共3页"), (Titles(page), Pages(page)));
        // The jump list's selected option follows the current page.
        Assert.Contains("<option selected=\"selected\" value=\"2\">", page);
        page = v.Post("class.aspx?classid=3", ("__EVENTTARGET", "Linkbutton4"));
        Assert.Equal(("03 02 01", "第3页/共3页"), (Titles(page), Pages(page)));
        page = v.Post("class.aspx?classid=3", ("__EVENTTARGET", "Linkbutton2"));
        Assert.Equal("第2页/共3页", Pages(page));
        page = v.Post("class.aspx?classid=3", ("__EVENTTARGET", "btnFirst"));
        Assert.Equal("第1页/共3页", Pages(page));
        page = v.Post("class.aspx?classid=3", ("__EVENTTARGET", "Lb_jp"), ("Lb_jp", "3"));
        Assert.Equal(("03 02 01", "第3页/共3页"), (Titles(page), Pages(page)));

        // Class 1 holds two checked articles, listed newest first.
        Assert.Equal("国内头条 图片新闻", Titles(v.Get("class.aspx?classid=1")));
    }

    [Fact]
    public void SearchFindsTitlesInOneClassOrAll()
    {
        var v = NewVisitor();
        Assert.Equal("国内头条", Titles(v.Get("search.aspx?classid=1&key=" + Uri.EscapeDataString("头条"))));
        // Search matches titles within the given class. Class 2 has no title containing '头条', and
        // an empty classid searches every class.
        Assert.Equal("", Titles(v.Get("search.aspx?classid=2&key=" + Uri.EscapeDataString("头条"))));
        Assert.Equal("国内头条 国际要闻", Titles(v.Get("search.aspx?classid=&key=" + Uri.EscapeDataString("国"))));
        var path = "search.aspx?classid=3&key=" + Uri.EscapeDataString("分页");
        Assert.Equal("第1页/共3页", Pages(v.Get(path)));
        // From page 1 of the search results, PagerButton4 reaches page 3.
        var page = v.Post(path, ("__EVENTTARGET", "PagerButton4"));
        Assert.Equal(("03 02 01", "第3页/共3页"), (Titles(page), Pages(page)));
    }

    [Fact]
    public void ArticleShowsItsFieldsAndEachViewCountsAHit()
    {
        var v = NewVisitor();
        var id = site.Scalar("select n_id from Lb_News where n_title='图片新闻'");
        var page = v.Get("show.aspx?nid=" + id);
        // The picture path gains a leading slash, and the class link points to the article's
        // class.
        foreach (var text in new[] { "<b>图片新闻</b>", "作者：李四", "<img src='/upfile/big.gif'><p></p>正文", "<a href=\"/class.aspx?classid=1\">国内新闻</a>", "版权所有测试", $"src=\"hit.aspx?id={id}\"" })
            Assert.Contains(text, page);
        // Article content is written out as HTML, not encoded.
        Assert.Contains("<TD><b>国内</b>正文</TD>", v.Get("show.aspx?nid=1"));

        // hit.aspx writes the count from before this view: 0, then 1, which leaves n_hit at 2.
        Assert.Equal("document.write('0');", v.Get("hit.aspx?id=" + id).Trim());
        Assert.Equal("document.write('1');", v.Get("hit.aspx?id=" + id).Trim());
        Assert.Equal(2, site.Scalar("select n_hit from Lb_News where n_id=$a", id));
    }
}
