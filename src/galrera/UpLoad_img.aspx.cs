/*
 * Handles an image upload posted from a child window. The button click checks that a file was
 * chosen and that its extension is allowed, then saves it under upimage with a name built from the
 * current time plus a random number. It writes a script that hands the new name back through
 * window.parent.returnValue. Each of the three branches ends by closing window.parent.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace galrera
{
	public class UpLoad_img : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnUpload;
		protected System.Web.UI.HtmlControls.HtmlInputFile src;
	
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
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnUpload_Click(object sender, System.EventArgs e)
		{
			//1、上传到web服务器
			//检测文件是否存在，
			if(src.PostedFile.FileName !="")
			{
				// Only the file name is kept; any client-side folder path in FileName is dropped.
				string tt=Path.GetFileName(src.PostedFile.FileName);
				//获取扩展名，检测是否图片
				string ext = Path.GetExtension(tt);
				// The comparison is case-sensitive, so only .jpg, .gif, .JPG and .GIF pass; .Jpg
				// or .jpeg is rejected.
				if((ext !=".jpg") && (ext != ".gif") && (ext != ".JPG") && (ext != ".GIF")) //检查扩展名
				{
					Response.Write("<script language='javascript'> alert('对不起！请您选择jpg或者gif格式的图片！');window.parent.close();</script>");
				}
				else
				{
					//生成唯一的文件名
					string filename = System.DateTime.Now.ToString().Replace(" ","").Replace(":","").Replace("-","").Replace("/","");
					// DateTime.Now.ToString() follows the current culture, and the Replace calls
					// strip its spaces, colons, dashes and slashes. Next(100) then appends 0 to 99
					// without padding, so the name length varies.
					filename += new Random().Next(100).ToString();
					filename += ext;

					//1、（保存文件）
					src.PostedFile.SaveAs(this.Context.Server.MapPath("upimage\\" + filename));


					//2、返回临时文件名给客户端
					Response.Write("<script>var arr = new Array();arr['filename']='"+filename+"';window.parent.returnValue = arr;window.parent.close();</script>");
				}
			}
			else
				Response.Write("<script language='javascript'> window.parent.close();</script>");
				
		}
	}
}
