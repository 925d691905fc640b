/*
 * Admin dashboard page. On each load it calls Database.CheckCookies(1), then copies Database.grade
 * into grade. Lb_Count fills six count fields, each from its own count(*) query, and popedom reads
 * the user name and grade from the UserInfo cookie and counts that user's news. Each method opens
 * the Conn object, uses one reader at a time, and closes it again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
namespace Lb_news
{
	public class AdminDashboard : System.Web.UI.Page
	{
		//定义权限变量
		protected TextBox LbNews_ClassName;
		protected RequiredFieldValidator required1;
		protected Button Submit;
		public int grade;
		protected Conn Database=new Conn();
		protected OleDbDataReader Reader;
		protected DataSet CachedData;
		protected int NewsCount;
		protected int NewsPicCount;
		protected int NewsCheckCount;
		protected int InputUserCount;
		protected int CheckUserCount;
		protected int AdminUserCount;
		protected string LbUserName;
		protected string LbUserGrade;
		protected int UserNews;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Database.CheckCookies(1);
			// Read after CheckCookies, so grade holds whatever that call left in Database.
			grade=Database.grade;
			
			Lb_Count();
			popedom();
		}
		private void Lb_Count()
		{
			// A single connection is used for all six counts. Each reader is closed before the
			// next query runs on it.
			Database.DBopen();
			//计算新闻的总数量
			Reader=Database.ExecuteOleDbDataReader("select count(*) from Lb_News");
			// count(*) always returns exactly one row, so the result of Read is not checked.
			Reader.Read();
			NewsCount=Reader.GetInt32(0);
			Reader.Close();
			//有图片的新闻的数量
			Reader=Database.ExecuteOleDbDataReader("select count(*) from Lb_News where n_ispic=1");
			Reader.Read();
			NewsPicCount=Reader.GetInt32(0);
			Reader.Close();
			//没审核的数量
			Reader=Database.ExecuteOleDbDataReader("select count(*) from Lb_News where n_check=0");
			Reader.Read();
			NewsCheckCount=Reader.GetInt32(0);
			Reader.Close();
			//编辑员用户数量
			Reader=Database.ExecuteOleDbDataReader("select count(*) from Lb_Admin where A_Grade=1");
			Reader.Read();
			InputUserCount=Reader.GetInt32(0);
			Reader.Close();
			//审核员用户数量
			Reader=Database.ExecuteOleDbDataReader("select count(*) from Lb_Admin where A_Grade=2");
			Reader.Read();
			CheckUserCount=Reader.GetInt32(0);
			Reader.Close();
			//超超管理员用户数量
			Reader=Database.ExecuteOleDbDataReader("select count(*) from Lb_Admin where A_Grade=3");
			Reader.Read();
			AdminUserCount=Reader.GetInt32(0);
			Reader.Close();
			Database.DBclose();
		}
		//以下为权限管理代码
		private void popedom()
		{
			//写当前用户的权限
			HttpCookie myCookie = Request.Cookies["UserInfo"];
			// Assumes the UserInfo cookie with grade and username values is present. If it is
			// missing, this line throws.
			LbUserGrade=myCookie.Values["grade"].ToString();
			LbUserName=myCookie.Values["username"].ToString();
			//写当前用户的文章数量
			Database.DBopen();
			// Single quotes are doubled, so a name like O'Neil is sent as 'O''Neil' and matches as
			// one literal.
			Reader=Database.ExecuteOleDbDataReader("select count(*) from Lb_News where n_publisher='"+LbUserName.Replace("'","''")+"'");
			Reader.Read();
			UserNews=Reader.GetInt32(0);
			Reader.Close();
			Database.DBclose();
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
	}
}
