/*
 * Uploads an image from a popup window and passes its path back to the opener. The click builds a
 * name from the current time and a four-digit random number, checks the extension, and saves the
 * file under upfile. When the Type query value is "two", it also writes a 120 by 100 thumbnail
 * prefixed with s and puts the thumbnail path into the opener's Lb_TitlePic field; otherwise that
 * field gets the full image path. Both branches paste an img of the full image into the opener's
 * content1 editor and close the popup.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using news.DAL ;
namespace Lb_news
{
	public class upFile : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Button btnUp;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile1;
		protected System.Web.UI.WebControls.Button CancelButton;
		protected int IsIndexPic=0;
		protected int Ispic=0;
		private System.Drawing.Image image;
		private System.Drawing.Image newimage;
		protected string imagePath;
		protected string imageType;
		protected string mPath;
		protected string imageName;
		protected string number;
		protected Conn Connection = new Conn();
	
		protected string time1;
		protected string time2;
		protected string time3;
		private System.Drawing.Image.GetThumbnailImageAbort callb = null;
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			this.ID = "upFile";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			// A request without a Type value throws here, before any file is handled.
			string type = Request["Type"].ToString();
			Random number1 = new Random();
			// Next(1,9999) yields 1 to 9998, and the branches pad it to four digits: 7 becomes
			// 0007, 42 becomes 0042, 512 becomes 0512.
			number=number1.Next(1,9999).ToString();
			if(number.Length<2)
				number= "000" + number;
			else if (number.Length <3)
				number="00"+number;
			else if (number.Length <4)
				number="0"+number;
			time1 = System.DateTime.Now.ToString().Replace(":","").Replace("-","").Replace(" ","").Replace("/","") ;
			imageName=time1+number;
			if (upFile1.PostedFile.FileName != "") 
			{
				imagePath = upFile1.PostedFile.FileName; //取得图片路径
				// The extension is everything after the last dot of the client path, so photo.JPG
				// gives JPG. With no dot, LastIndexOf is -1 and the whole path is taken, which
				// fails the check.
				imageType = imagePath.Substring(imagePath.LastIndexOf(".") + 1); //取得图片扩展名
				imageName=imageName+"."+imageType;
				if((imageType != "jpg") && (imageType != "gif") && (imageType != "JPG") && (imageType != "GIF")) 
				{	//检查扩展名
					Response.Write("<script language='javascript'> alert('对不起！785请您选择jpg或者gif格式的图片！');</script>");
				}
				else
				{
					try
					{
						mPath=Server.MapPath("upfile");
						upFile1.PostedFile.SaveAs(mPath+"\\"+imageName);	//上传图片
						string picurl = "upfile/"+imageName;
					
						// The relative path is written before any script, so it appears as page
						// text.
						Response.Write(picurl); 
						//生成缩略图
						if (type == "two")
						{
							// The saved file is reopened from disk to build the thumbnail.
							image = System.Drawing.Image.FromFile(mPath+"/"+imageName);	
							// The size is fixed at 120 by 100 whatever the source aspect ratio;
							// the abort callback is null and the data pointer is IntPtr.Zero.
							newimage = image.GetThumbnailImage(120, 100, callb, IntPtr.Zero);
							newimage.Save(Server.MapPath("upfile")+"/s"+imageName);
							image.Dispose();
							newimage.Dispose();
						
							Response.Write("上传成功!");
							string picurl2 = "upfile/s"+imageName;
							// The title picture field gets the thumbnail, while the editor below
							// still receives the full-size image.
							Response.Write("<script>opener.window.document.postform.Lb_TitlePic.value='"+picurl2+"';</script>");
							Response.Write("<script>opener.content1.focus();opener.content1.document.selection.createRange().pasteHTML('<img src="+picurl+">');opener.content1.focus();</script>");
							Response.Write("<script>self.close();</script>");
						}
						else
						{
							Response.Write("上传成功!");
							Response.Write("<script>opener.window.document.postform.Lb_TitlePic.value='"+picurl+"';</script>");
							Response.Write("<script>opener.content1.focus();opener.content1.document.selection.createRange().pasteHTML('<img src="+picurl+">');opener.content1.focus();</script>");
							Response.Write("<script>self.close();</script>");
						}										    
					}
					catch
					{
						// image and newimage are fields, so whichever was created before the
						// failure is disposed here.
						if(image!=null) image.Dispose();
						if(newimage!=null) newimage.Dispose();
						Response.Write("上传失败!");
					}
				}
			}
		}



	}
}
