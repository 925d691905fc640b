/*
 * Drives the login box, registration, the main.aspx dashboard and the skin picker over HTTP. It
 * checks pages, the UserInfo cookie and the database rows against the users and articles that
 * SiteFixture seeds.
 */
using System;
using System.Net;
using Xunit;

[Collection("site")]
public class AccountTests : SiteTest
{
    public AccountTests(SiteFixture site) : base(site) { }

    /// <summary>
    /// Posts the login box fields. The tests pass keep as '1' for a session cookie and '2' for a
    /// cookie that lasts over a century.
    /// </summary>
    string LogIn(Visitor v, string name, string password, string keep = "1") =>
        v.PostBack("index.aspx", ("user1$username", name), ("user1$password", password), ("user1$LoginTime", keep), ("user1$Submit1", "登录"));

    [Fact]
    public void LogInShowsTheUserAndLogOutExpiresTheCookie()
    {
        var v = NewVisitor();
        Assert.Contains("用户名或者密码错误", LogIn(v, "editor1", "wrong"));
        // A failed login must leave no UserInfo cookie behind.
        Assert.Null(v.Cookie("UserInfo"));

        LogIn(v, "editor1", "pass123");
        Assert.Equal(HttpStatusCode.Found, v.Last.StatusCode);
        var cookie = v.Cookies.GetCookies(new Uri(site.BaseUrl))["UserInfo"];
        // The cookie carries the name, the grade and the signature that APP.Sign builds; editor1
        // is seeded with grade 1.
        Assert.StartsWith("username=editor1&grade=1&sign=", cookie.Value);
        // An Expires of MinValue means the cookie has no expiry date, so it lasts only for the
        // browser session.
        Assert.Equal(DateTime.MinValue, cookie.Expires);
        Assert.Contains("欢迎您：editor1", v.Get("index.aspx"));

        v.Post("index.aspx", ("user1$Submit2", "退出"));
        Assert.Null(v.Cookie("UserInfo"));
        Assert.Contains("user1$Submit1", v.Get("index.aspx"));

        var kept = NewVisitor();
        LogIn(kept, "admin1", "pass123", "2");
        Assert.True(kept.Cookies.GetCookies(new Uri(site.BaseUrl))["UserInfo"].Expires > DateTime.Now.AddYears(100));
    }

    [Fact]
    public void RegisterStoresMd5PasswordAndRefusesTakenOrEmptyName()
    {
        var v = NewVisitor();
        string Register(string name) => v.PostBack("reg.aspx", ("userName", name), ("passWord", "secret1"), ("ConfirmPassWord", "secret1"), ("Submit", "注册"));
        Assert.Contains("注册成功,请登陆", Register("新用户"));
        // The password is stored as the uppercase hex MD5 that SiteFixture.Md5 produces, and new
        // users start at grade 1.
        Assert.Equal(1, site.Scalar("select count(*) from Lb_Admin where A_Name=$a and A_Password=$b and A_Grade=1", "新用户", SiteFixture.Md5("secret1")));
        LogIn(v, "新用户", "secret1");
        Assert.StartsWith("username=新用户&grade=1&sign=", v.Cookie("UserInfo"));

        Assert.Contains("已存在此用户名", Register("新用户"));
        // The count is taken before the empty-name attempt so the test can show that no row was
        // added.
        var users = site.Scalar("select count(*) from Lb_Admin");
        Assert.DoesNotContain("alert(", Register(""));
        Assert.Equal(users, site.Scalar("select count(*) from Lb_Admin"));
    }

    [Fact]
    public void DashboardSendsStrangersHomeAndCountsTheDatabase()
    {
        var v = NewVisitor();
        v.Get("main.aspx");
        // Without a cookie, main.aspx redirects to the home page, where the login box is.
        Assert.Equal("/index.aspx", v.Last.Headers.Location.OriginalString);
        v.Cookies.Add(new Uri(site.BaseUrl), new Cookie("UserInfo", "username=editor1&grade=0"));
        v.Get("main.aspx");
        Assert.Equal(HttpStatusCode.Found, v.Last.StatusCode);
        // 自己写的 cookie (没有登录时的签名) 不能冒充管理员
        v.Cookies.Add(new Uri(site.BaseUrl), new Cookie("UserInfo", "username=admin1&grade=3"));
        v.Get("main.aspx");
        Assert.Equal(HttpStatusCode.Found, v.Last.StatusCode);
        // The unsigned cookie must not show as a logged-in user on the home page either.
        Assert.DoesNotContain("欢迎您", v.Get("index.aspx"));

        LogIn(v, "editor1", "pass123");
        var page = v.Get("main.aspx");
        // These figures come from the seed: editor1 published the one picture article, one article
        // is unchecked, and one user each holds grade 2 and grade 3.
        Assert.Contains("当前用户：editor1　权限：1　您发表的文章：1篇", page);
        Assert.Contains($"新闻总数：{site.Scalar("select count(*) from Lb_News")}　图片新闻：1　未审核新闻：1", page);
        Assert.Contains($"编辑员：{site.Scalar("select count(*) from Lb_Admin where A_Grade=1")}　审核员：1　管理员：1", page);
    }

    [Fact]
    public void ChosenSkinIsKeptForTheNextPages()
    {
        var v = NewVisitor();
        Assert.Contains("href=\"skin/default.css\"", v.Get("index.aspx"));
        // Changing the skin list posts back and redirects to index.aspx. The choice is kept in the
        // Next_css cookie, which later pages such as class.aspx apply.
        v.PostBack("show.aspx?nid=1", ("__EVENTTARGET", "top21$ddl_css"), ("top21$ddl_css", "skin/blue.css"));
        Assert.Equal("/index.aspx", v.Last.Headers.Location.OriginalString);
        Assert.Equal("css2=skin/blue.css", v.Cookie("Next_css"));
        Assert.Contains("href=\"skin/blue.css\"", v.Get("class.aspx?classid=1"));

        v.PostBack("index.aspx", ("__EVENTTARGET", "top1$ddl_css"), ("top1$ddl_css", "skin/default.css"));
        Assert.Contains("href=\"skin/default.css\"", v.Get("index.aspx"));
    }
}
