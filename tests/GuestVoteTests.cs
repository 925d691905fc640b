/*
 * Checks the guestbook list and reply page, the home-page vote box, vote.aspx and the results page
 * against the twelve messages and two surveys that SiteFixture seeds. Because the classes share
 * one site, tests change counts in the database only where a case needs it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class GuestVoteTests : SiteTest
{
    public GuestVoteTests(SiteFixture site) : base(site) { }

    [Fact]
    public void GuestbookListsNewestFirstWithReplyCountsAndPages()
    {
        var v = NewVisitor();
        // Reduces each guestbook row to 'number:reply count'; for example, '12:1' is message 12
        // with its seeded reply.
        string Rows(string page) => string.Join(" ", Regex.Matches(page, "target=_blank>留言(\\d+)</a></td><td>访客\\d+</td><td>[^<]+</td><td>(\\d+)</td>")
            .Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value));
        var page = v.Get("guest.aspx");
        // Messages are listed newest first, ten to a page: 12 down to 03 on page 1, then 02 and 01
        // on page 2.
        Assert.Equal("12:1 11:0 10:0 09:0 08:0 07:0 06:0 05:0 04:0 03:0", Rows(page));
        Assert.Contains("第1页/共2页", page);
        page = v.Post("guest.aspx", ("__EVENTTARGET", "PagerLinkThree"));
        Assert.Equal("02:0 01:0", Rows(page));
        Assert.Contains("第2页/共2页", page);
        // Entering 1 in the Lb_jp jump box returns the list to page 1.
        page = v.Post("guest.aspx", ("__EVENTTARGET", "Lb_jp"), ("Lb_jp", "1"));
        Assert.StartsWith("12:1 11:0", Rows(page));
    }

    [Fact]
    public void ReplyIsStoredAndShownAndLongReplyRefused()
    {
        var v = NewVisitor();
        var id = site.Scalar("select id from lb_guestbook where title='留言05'");
        // Script stored in a message's content must come back HTML-encoded.
        site.Execute("update lb_guestbook set content=$a where id=$b", "<script>x()</script>", id);
        Assert.Contains("&lt;script&gt;x()&lt;/script&gt;", v.Get("display.aspx?id=" + id));
        Assert.Contains("添加成功", v.PostBack("display.aspx?id=" + id, ("Textbox3", "说得好"), ("Submit1", "回复")));
        var page = v.Get("display.aspx?id=" + id);
        Assert.Contains("标题：留言05", page);
        Assert.Matches("网友回复.*1．说得好\\(", page);
        // A reply of 501 characters is refused, so only the one accepted reply is stored against
        // this message id.
        Assert.Contains("字数超过500字", v.PostBack("display.aspx?id=" + id, ("Textbox3", new string('字', 501)), ("Submit1", "回复")));
        Assert.Equal(1, site.Scalar("select count(*) from lb_reply where body=$a", id));

        page = v.Get("display.aspx?id=" + site.Scalar("select id from lb_guestbook where title='留言12'"));
        // Message 12 has the seeded reply from admin, which is shown as an administrator reply and
        // not as a numbered visitor reply.
        Assert.Contains("管理员回复: <br>管理员的回复", page);
        Assert.DoesNotContain("1．", page);
    }

    /// <summary>
    /// Returns the current count for one option of the seeded surveys.
    /// </summary>
    long Count(string option) => site.Scalar("select o_count from Lb_VoteOption where o_option=$a", option);

    [Fact]
    public void VoteBoxCountsOneVoteAVisitor()
    {
        var v = NewVisitor();
        var before = Count("一般");
        var page = v.PostBack("index.aspx", ("lbvote2$radio1", "一般"), ("lbvote2$AddVote1", "投票"));
        Assert.Contains("alert('投票成功')", page);
        Assert.Equal(before + 1, Count("一般"));
        // A second vote from the same visitor is refused, and the count stays one above its
        // starting value.
        Assert.Contains("alert('你已经投了票')", v.PostBack("index.aspx", ("lbvote2$radio1", "一般"), ("lbvote2$AddVote1", "投票")));
        Assert.Equal(before + 1, Count("一般"));
        Assert.Matches("function dovote\\(\\)\\s*\\{\\s*window.open\\(\"voteview.aspx\"", page);
        Assert.Contains("OnClick=\"return dovote();\"", page);
    }

    [Fact]
    public void VotePageCountsOnceAndOpensResults()
    {
        var v = NewVisitor();
        var before = Count("喜欢");
        var page = v.PostBack("vote.aspx", ("radio1", "喜欢"), ("Button1", "投票"));
        Assert.Contains("alert('投票成功');window.open('voteview.aspx'", page);
        Assert.Equal(before + 1, Count("喜欢"));
        Assert.Contains("alert('你已经投了票')", v.PostBack("vote.aspx", ("radio1", "喜欢"), ("Button1", "投票")));
        Assert.Equal(before + 1, Count("喜欢"));
        Assert.Contains("window.open('voteview.aspx'", v.PostBack("vote.aspx", ("Button2", "查看")));

        // 没有当前调查时页面照常打开, 投票也不出错
        site.Execute("update Lb_Vote set v_index=0");
        try
        {
            var n = NewVisitor();
            Assert.Contains("暂时没有记录", n.Get("vote.aspx"));
            n.Post("vote.aspx", ("Button1", "投票"));
            Assert.Equal(200, (int)n.Last.StatusCode);
        }
        finally { site.Execute("update Lb_Vote set v_index=1 where v_title=$a", "你喜欢本站吗"); }
    }

    [Fact]
    public void ResultsShowCountsSharesAndTotal()
    {
        // The counts are set outright because the vote tests add to them. With 3 and 1 votes the
        // total is 4, which gives 75.00 % and 25.00 % and a 225-pixel bar for the 3-vote option.
        site.Execute("update Lb_VoteOption set o_count=$a where o_option='喜欢'", 3);
        site.Execute("update Lb_VoteOption set o_count=$a where o_option='一般'", 1);
        var v = NewVisitor();
        Assert.Contains("你喜欢本站吗", v.Get("vote.aspx"));
        var page = v.Get("voteview.aspx");
        Assert.Contains("喜欢</td><td class='tdbg'><img src='pic/voteBar_l.gif'/><img src='pic/voteBar_m.gif' height='20' width='225'/>", page);
        Assert.Contains("占:75.00 %\u3000得[3]票", page);
        Assert.Contains("占:25.00 %\u3000得[1]票", page);
        Assert.Contains("总投票人数：4", page);
        // The option that belongs to the past survey must not appear in the results.
        Assert.DoesNotContain("旧选项", page);
    }

    [Fact]
    public void EmptyVotePageOpens()
    {
        var v = NewVisitor();
        // The fixture also polls this page to decide when the site is up.
        Assert.Contains("<title>网站调查</title>", v.Get("vote1.aspx"));
        Assert.Equal(200, (int)v.Last.StatusCode);
    }
}
