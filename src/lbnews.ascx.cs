/*
 * Footer control that reads the first Lb_Setup row on every load and puts its sixth column into
 * Label1, followed by a fixed powered-by line. If the table has no rows, Label1 is set to an empty
 * string.
 */
namespace Lb_news
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using news.DAL;
	

	public class CopyrightFooter : System.Web.UI.UserControl
	{
		protected OleDbDataReader Reader;
		protected Label Label1;
		protected System.Data.DataSet CachedData;
		protected string Lb_Copyright="";
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Lb_bottom();
		}

		#region Web Form Designer generated code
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Lb_bottom()
		{
			Reader=DataAccess.dataReader("select * from Lb_Setup");
			if(Reader.Read())
			{
				Lb_Copyright=Reader.GetString(5);
				// Appended only when a settings row was found.
				Lb_Copyright+="<p><div align='center'><span  style='font-size:13px;color:#000000;'>Powered By <a href='http://www.newsportal.example' target='_blank' style='font-size:13px;color:red;'>lbnews</a> Version 3.0，All Rights Reserved.</span></div>";
			}
			Reader.Close();
			// Assigned after the reader is closed, so the label is set even when no row exists.
			Label1.Text=Lb_Copyright;
		}
	}
}
