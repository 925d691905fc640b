/*
 * Posts files as multipart forms to upload.aspx and to the gallery upload page. It checks the
 * reply script, the files saved in the site copy, and that wrong extensions are refused. It also
 * runs the insert-table dialog's script in node.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class UploadTests : SiteTest
{
    public UploadTests(SiteFixture site) : base(site) { }

    /// <summary>
    /// The site's own logo.gif, read from the copy, serves as a valid picture.
    /// </summary>
    byte[] Gif => File.ReadAllBytes(Path.Combine(site.Site, "pic", "logo.gif"));

    [Fact]
    public void UploadSavesPictureAndThumbnailAndRefusesOtherTypes()
    {
        var v = NewVisitor();
        // 大于 nginx 的请求体缓冲, 经过它的临时文件
        var picture = new byte[100000];
        // The buffer begins with the GIF and is padded with zeros to 100000 bytes; the saved file
        // must match it byte for byte.
        Gif.CopyTo(picture, 0);
        var page = v.Upload("upload.aspx?Type=one", "upFile1", "a.gif", picture, "btnUp");
        // The saved name is digits plus the uploaded extension, read from the start of the reply.
        var name = Regex.Match(page, "^upfile/(\\d+\\.gif)上传成功!").Groups[1].Value;
        Assert.Equal(picture, File.ReadAllBytes(Path.Combine(site.Site, "upfile", name)));
        Assert.Contains($"Lb_TitlePic.value='upfile/{name}'", page);

        page = v.Upload("upload.aspx?Type=two", "upFile1", "b.GIF", Gif, "btnUp");
        name = Regex.Match(page, "^upfile/(\\d+\\.GIF)上传成功!").Groups[1].Value;
        // Type=two puts the thumbnail, named with an 's' prefix, into the title field and inserts
        // the full picture into the editor.
        Assert.Contains($"Lb_TitlePic.value='upfile/s{name}'", page);
        Assert.Contains($"pasteHTML('<img src=upfile/{name}>')", page);
        var thumbnail = File.ReadAllBytes(Path.Combine(site.Site, "upfile", "s" + name));
        // Reads big-endian 32-bit integers from bytes 16–19 and 20–23 of the thumbnail and expects
        // 120 and 100.
        Assert.Equal((120, 100), (thumbnail[16] << 24 | thumbnail[17] << 16 | thumbnail[18] << 8 | thumbnail[19], thumbnail[20] << 24 | thumbnail[21] << 16 | thumbnail[22] << 8 | thumbnail[23]));
        // 不是图片, 做不成缩略图
        page = v.Upload("upload.aspx?Type=two", "upFile1", "x.jpg", new byte[100], "btnUp");
        // When the bytes are not a picture, the reply still names the file but reports that the
        // upload failed.
        Assert.Matches("^upfile/\\d+\\.jpg上传失败!", page);

        page = v.Upload("upload.aspx?Type=one", "upFile1", "c.txt", Gif, "btnUp");
        // A .txt name is refused before anything is saved, so no .txt file appears in upfile.
        Assert.StartsWith("<script language='javascript'> alert('对不起！785请您选择jpg或者gif格式的图片！');</script>", page);
        Assert.Empty(Directory.GetFiles(Path.Combine(site.Site, "upfile"), "*.txt"));
    }

    [Fact]
    public void GalleryUploadHandsTheFileNameBack()
    {
        var v = NewVisitor();
        var page = v.Upload("galrera/UpLoad_img.aspx", "src", "d.jpg", Gif, "btnUpload");
        // The reply passes the saved name to the opener through window.parent.returnValue, then
        // closes the dialog.
        var name = Regex.Match(page, "arr\\['filename'\\]='(\\d+\\.jpg)';window.parent.returnValue = arr;window.parent.close\\(\\);").Groups[1].Value;
        Assert.Equal(Gif, File.ReadAllBytes(Path.Combine(site.Site, "galrera", "upimage", name)));
        Assert.Contains("alert('对不起！请您选择jpg或者gif格式的图片！');window.parent.close();", v.Upload("galrera/UpLoad_img.aspx", "src", "e.png", Gif, "btnUpload"));
        // An empty file field only closes the dialog.
        Assert.StartsWith("<script language='javascript'> window.parent.close();</script>", v.Upload("galrera/UpLoad_img.aspx", "src", "", new byte[0], "btnUpload"));
        Assert.Empty(Directory.GetFiles(Path.Combine(site.Site, "galrera", "upimage"), "*.png"));
    }

    [Fact]
    public void InsertTableDialogBuildsTheTableAndHandsItBack()
    {
        var page = NewVisitor().Get("galrera/ftb_insertgg.aspx");
        Assert.Contains("<INPUT id=\"rows\"", page);
        Assert.Contains("<INPUT id=\"cols\"", page);
        Assert.Contains("onclick=\"insertTable()\"", page);
        var script = Regex.Match(page, "<script language=\"javascript\">(.*?)</script>", RegexOptions.Singleline).Groups[1].Value;
        // 在 node 中运行对话框的脚本: 2 行 3 列
        var run = Process.Start(new ProcessStartInfo("node", "-") { RedirectStandardInput = true, RedirectStandardOutput = true });
        // Fake document and window objects give the script 2 rows and 3 columns and record the
        // close call; the output line is the closed flag followed by returnValue.
        run.StandardInput.Write("var fields={rows:{value:'2'},cols:{value:'3'}},closed=false;var document={getElementById:function(id){return fields[id];}};"
            + "var window={close:function(){closed=true;}};" + script + "insertTable();console.log(closed+' '+window.returnValue);");
        run.StandardInput.Close();
        var output = run.StandardOutput.ReadToEnd().Trim();
        Assert.StartsWith("true <table", output);
        // Two rows of three cells give 2 <tr> tags and 6 empty cells.
        Assert.Equal((2, 6), (Regex.Matches(output, "<tr>").Count, Regex.Matches(output, "<td>&nbsp;</td>").Count));
    }
}
