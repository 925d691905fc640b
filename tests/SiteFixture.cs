/*
 * Gives every test class in the 'site' collection one running site and database. Tests reach pages
 * through Visitor, which keeps its own cookies and posts each page back with its hidden fields,
 * and reach the database through Execute and Scalar. Data changed by one test stays for the tests
 * that run after it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

// 站点复制到临时目录, 由 schema 加上测试的数据建数据库, run.sh 在空闲的回环端口上启动, 结束时按进程号停止
public class SiteFixture : IDisposable
{
    public readonly string Site;
    public readonly string BaseUrl;
    readonly Process host;

    public SiteFixture()
    {
        // Walks up from the test binaries to the first directory that holds run.sh, and uses it as
        // the root.
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "run.sh"))) root = Path.GetDirectoryName(root);
        Site = Directory.CreateTempSubdirectory("lbnews-site").FullName;
        // Sets the copy to rwxr-xr-x so users other than the owner can read and enter it.
        File.SetUnixFileMode(Site, (UnixFileMode)0b111_101_101);
        Copy(Path.Combine(root, "src"), Site);
        MakeDatabase();
        // Each port is free when probed and released at once, so the host can bind it.
        int port = FreePort(), fcgiPort = FreePort();
        BaseUrl = $"http://127.0.0.1:{port}/";
        var start = new ProcessStartInfo("bash", Path.Combine(root, "run.sh"));
        start.Environment["PORT"] = port.ToString();
        start.Environment["FCGI_PORT"] = fcgiPort.ToString();
        start.Environment["SITE"] = Site;
        // Environment for run.sh: the two ports, the site directory, and NOBUILD.
        start.Environment["NOBUILD"] = "1";
        host = Process.Start(start);
        using var client = new HttpClient();
        // Polls every 500 ms for up to three minutes; failed connections surface from .Result as
        // AggregateException and are retried.
        for (var until = DateTime.Now.AddMinutes(3); ; Thread.Sleep(500))
        {
            try { if (client.GetAsync(BaseUrl + "vote1.aspx").Result.StatusCode == HttpStatusCode.OK) break; }
            catch (AggregateException) { }
            if (DateTime.Now > until) throw new TimeoutException("站点没有启动");
        }
    }

    static void Copy(string from, string to)
    {
        // Skips obj directories and .db files, so the database is always built from the schema.
        foreach (var dir in Directory.GetDirectories(from))
            if (Path.GetFileName(dir) != "obj") Copy(dir, Directory.CreateDirectory(Path.Combine(to, Path.GetFileName(dir))).FullName);
        foreach (var file in Directory.GetFiles(from))
            if (!file.EndsWith(".db")) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
    }

    static int FreePort()
    {
        // Port 0 makes the system choose a free port, which is then read back from the bound
        // endpoint.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    void MakeDatabase()
    {
        // Runs the whole schema file from the copied App_Data as a single command text.
        Execute(File.ReadAllText(Path.Combine(Site, "App_Data", "lbnews.sql")));
        Execute("update Lb_Setup set S_Board=$a, S_Copyright=$b", "滚动公告测试", "版权所有测试");
        // The tests refer to these classes, in this order, as classid 1, 2 and 3.
        Execute("insert into Lb_Class(C_Name) values($a),($b),($c)", "国内新闻", "国际新闻", "分页类别");
        Execute("insert into Lb_Skins(S_Name,S_Css,S_Isdef) values($a,$b,0)", "蓝色风格", "skin/blue.css");
        Execute("insert into Lb_Links(L_Logo,L_Name,L_Url) values($a,$b,$c)", "pic/logo.gif", "友情站点", "http://friend.example/");
        // Four recent articles: three checked, one unchecked in class 2, and a picture article
        // published by editor1.
        News(1, "国内头条", DateTime.Now.AddDays(-1), check: 1, index: 1, author: "张三", content: "<b>国内</b>正文");
        News(2, "国际要闻", DateTime.Now.AddDays(-2), check: 1, index: 1);
        News(2, "未审核的新闻", DateTime.Now, check: 0, index: 1);
        News(1, "图片新闻", DateTime.Now.AddDays(-3), check: 1, ispic: 1, author: "李四", bpic: "upfile/big.gif", publisher: "editor1");
        // Articles 01 to 23 go in class 3, one day apart and all older than the four above.
        for (int i = 1; i <= 23; i++)
            News(3, "分页新闻" + i.ToString("00"), new DateTime(2020, 1, 1).AddDays(i), check: 1);
        // Messages are one day apart, so message 12 is the newest.
        for (int i = 1; i <= 12; i++)
            Execute("insert into lb_guestbook(title,name,email,addtime,content) values($a,$b,$c,$d,$e)",
                "留言" + i.ToString("00"), "访客" + i, "guest@example.com", new DateTime(2021, 1, 1).AddDays(i).ToString("yyyy-MM-dd HH:mm:ss"), "留言内容" + i);
        // The reply's body holds the id of the message it answers, here message 12.
        Execute("insert into lb_reply(body,huifu,name) values($a,$b,$c)", 12, "管理员的回复", "admin");
        // Survey 1 is current, with the options 喜欢 and 一般; survey 2 is past, with 旧选项.
        Execute("insert into Lb_Vote(v_title,v_index) values($a,$b),($c,$d)", "你喜欢本站吗", 1, "过去的调查", 0);
        Execute("insert into Lb_VoteOption(o_option,o_vid,o_count) values($a,1,3),($b,1,1),($c,2,0)", "喜欢", "一般", "旧选项");
        // Three users with grades 1, 2 and 3 that share one password.
        Execute("insert into Lb_Admin(A_Name,A_Password,A_Grade) values($a,$b,1),($c,$b,2),($d,$b,3)", "editor1", Md5("pass123"), "checker1", "admin1");
    }

    /// <summary>
    /// Optional fields default to an unchecked, non-picture article that is not on the home page,
    /// with an empty author and the body '正文'.
    /// </summary>
    void News(int cid, string title, DateTime date, int check = 0, int index = 0, int ispic = 0, string author = "", string content = "正文", string bpic = "", string publisher = "")
    {
        Execute("insert into Lb_News(n_cid,n_title,n_date,n_check,n_index,n_ispic,n_author,n_content,n_bpic,n_publisher) values($a,$b,$c,$d,$e,$f,$g,$h,$i,$j)",
            cid, title, date.ToString("yyyy-MM-dd HH:mm:ss"), check, index, ispic, author, content, bpic, publisher);
    }

    /// <summary>
    /// Uppercase hex MD5 of the UTF-8 bytes, the form the tests compare with A_Password.
    /// </summary>
    public static string Md5(string s) =>
        Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(s)));

    SqliteConnection Open()
    {
        // Pooling is off, so disposing the connection closes the database file.
        var conn = new SqliteConnection("Data Source=" + Path.Combine(Site, "App_Data", "lbnews.db") + ";Pooling=False");
        conn.Open();
        return conn;
    }

    // 参数依次为 $a, $b, $c ...
    SqliteCommand Command(SqliteConnection conn, string sql, object[] values)
    {
        var cmd = new SqliteCommand(sql, conn);
        // Binds the values in order to $a, $b, $c …; for example, the third value becomes $c.
        for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("$" + (char)('a' + i), values[i]);
        return cmd;
    }

    public void Execute(string sql, params object[] values)
    {
        using var conn = Open();
        Command(conn, sql, values).ExecuteNonQuery();
    }

    public long Scalar(string sql, params object[] values)
    {
        using var conn = Open();
        // ExecuteScalar's result is converted to a long; when there is no row the result is null,
        // which Convert.ToInt64 turns into 0.
        return Convert.ToInt64(Command(conn, sql, values).ExecuteScalar());
    }

    public void Dispose()
    {
        // Sends kill to the host's process id, waits up to 20 seconds for it to exit, then deletes
        // the whole copy.
        Process.Start("kill", host.Id.ToString()).WaitForExit();
        host.WaitForExit(20000);
        Directory.Delete(Site, true);
    }
}

/// <summary>
/// Binds SiteFixture to the 'site' collection, so every test class marked with it shares one
/// instance and runs without parallel tests.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

// 一个访客: 自己的 cookie, 不自动跟随转向
public class Visitor
{
    readonly HttpClient client;
    readonly string baseUrl;
    public HttpResponseMessage Last;
    public readonly CookieContainer Cookies = new CookieContainer();

    public Visitor(SiteFixture site)
    {
        baseUrl = site.BaseUrl;
        // Redirects are not followed, so tests can read the 302 and its Location; headers use
        // UTF-8 so cookie values such as Chinese names round-trip.
        client = new HttpClient(new SocketsHttpHandler { CookieContainer = Cookies, AllowAutoRedirect = false, ResponseHeaderEncodingSelector = (_, _) => System.Text.Encoding.UTF8, RequestHeaderEncodingSelector = (_, _) => System.Text.Encoding.UTF8 });
    }

    /// <summary>
    /// Body of the last response, which Hidden reads for the next Post.
    /// </summary>
    string page = "";

    public string Get(string path)
    {
        Last = client.GetAsync(baseUrl + path).Result;
        return page = Last.Content.ReadAsStringAsync().Result;
    }

    public string Cookie(string name) => Cookies.GetCookies(new Uri(baseUrl))[name]?.Value;

    /// <summary>
    /// Collects the hidden inputs whose names start with '__', such as view state, from the last
    /// page and HTML-decodes their values.
    /// </summary>
    IEnumerable<KeyValuePair<string, string>> Hidden() =>
        Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)));

    // 带上刚才那一页的隐藏字段回发
    public string Post(string path, params (string, string)[] fields)
    {
        // A field that the caller passes replaces the hidden field of the same name.
        var form = Hidden().Where(f => !fields.Any(g => g.Item1 == f.Key))
            .Concat(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
        Last = client.PostAsync(baseUrl + path, new FormUrlEncodedContent(form)).Result;
        return page = Last.Content.ReadAsStringAsync().Result;
    }

    // 打开页面再回发
    public string PostBack(string path, params (string, string)[] fields)
    {
        Get(path);
        return Post(path, fields);
    }

    // 上传: 打开页面, 以 multipart 带上隐藏字段、文件与按钮回发
    public string Upload(string path, string fileField, string fileName, byte[] data, string button)
    {
        Get(path);
        var form = new MultipartFormDataContent();
        // Sends the hidden fields, a file part with quoted name and filename, and the button name
        // with a text value.
        foreach (var f in Hidden()) form.Add(new StringContent(f.Value), f.Key);
        var file = new ByteArrayContent(data);
        file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = $"\"{fileField}\"", FileName = $"\"{fileName}\"" };
        form.Add(file);
        form.Add(new StringContent("上传"), button);
        Last = client.PostAsync(baseUrl + path, form).Result;
        return page = Last.Content.ReadAsStringAsync().Result;
    }
}

/// <summary>
/// Base for the test classes: it holds the shared fixture and hands out fresh visitors with empty
/// cookie jars.
/// </summary>
public abstract class SiteTest
{
    protected readonly SiteFixture site;
    protected SiteTest(SiteFixture site) { this.site = site; }
    protected Visitor NewVisitor() => new Visitor(site);
}
