using System;
using System.Data;
using System.Data.OleDb ;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using news.DAL;
using System.Text;

namespace Lb_news
{
	public class NewsDetailPage : System.Web.UI.Page
	{
		protected string Lb_title;
		protected string title;
		protected string content;
		protected string Lb_ClassId;
		protected string  writer;
		protected string  Lb_Class;
		protected System.Web.UI.WebControls.DataGrid ClassDataGrid;
		protected System.DateTime PublishDate;
		protected System.Data.OleDb.OleDbDataReader FirstReader;
		protected	int PageIndex=0;
		protected System.Data.OleDb.OleDbDataReader 	MainReader;
		protected System.Data.OleDb.OleDbDataReader 	ClassReader;
		protected System.Data.DataTable FirstTable;
		protected System.Data.DataTable SecondTable;
		
		protected System.Web.UI.WebControls.Label Label1;
		
		protected System.Data.DataSet ResultSet ; 
		protected string Lb_Copyright;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				def();
                news();
			}
		}
	

		private void def()
		{
            MainReader = DataAccess.dataReader("select * from Lb_Setup");
			if(MainReader.Read())
			{
				this.Lb_title=(string)MainReader["S_Title"];
                // Column 5 is read by position, so reordering the Lb_Setup columns changes the
                // footer text.
                Lb_Copyright = MainReader.GetString(5);
			}
			MainReader.Close();
            // The suffix is appended even when no settings row exists; Lb_Copyright is then null
            // and the suffix becomes the whole label text.
            Lb_Copyright += "<p><a href=http://www.newsportal.example target=_blank>Powered by lbnews</a>";
            Label1.Text = Lb_Copyright;
		}
		private void Lb_Site(int cid)
		{
            // cid is an int, so only a number is concatenated into the query. When no article
            // matched, cid is 0 and both class fields stay null.
            ClassReader = DataAccess.dataReader("select * from Lb_Class where C_Id=" + cid + "");
			
			if(ClassReader.Read())
			{
				
				this.Lb_Class=(string)(ClassReader["C_Name"]);
				this.Lb_ClassId="/class.aspx?classid="+ClassReader["C_Id"];
			}
			ClassReader.Close();
		}
       protected int ArticleId;
       protected int ClassId;
       protected int hits;
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		private void news()
		{
			// int.Parse throws when nid is absent or not numeric, so the first load needs a valid
			// nid.
			int id=int.Parse(Request["nid"]);
			MainReader =DataAccess.dataReader("select * from Lb_News  where n_id="+id+"");
			if(MainReader.Read())
			{
				ArticleId=(int)MainReader.GetValue(0);
				title=(string)MainReader["n_title"];
				content=(string)MainReader["n_content"];
				// A non-zero n_ispic puts an img tag for n_bpic, rooted at the site root, in front
				// of the text. A zero keeps the plain text already assigned above.
				if (int.Parse(MainReader["n_ispic"].ToString()) == 0)
					content = (string)MainReader["n_content"];
				else
					content = "<img src='/" + MainReader["n_bpic"].ToString() + "'><p></p>" + MainReader["n_content"].ToString();
				writer=(string)MainReader["n_author"];
				// hits and PublishDate come from ordinals 2 and 6, so they depend on the Lb_News
				// column order.
				hits=(int)MainReader.GetValue(2);
				PublishDate=MainReader.GetDateTime(6);

				ClassId=(int)MainReader["n_cid"] ;
				
			}
			MainReader.Close();
			// Runs only after MainReader is closed. If no article row matched, ClassId is still 0
			// here.
			Lb_Site(ClassId);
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
	}
}
