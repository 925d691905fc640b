/*
 * Registration page. Every load reads the site title from Lb_Setup. After the validators pass,
 * Submit_Click calls addUser, which MD5-hashes the password, checks that no Lb_Admin row has that
 * name, and then inserts the name and hash. Either result is reported by a startup script that
 * shows an alert and redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using news.DAL;
namespace Lb_news
{
	public class RegisterPage : System.Web.UI.Page
	{
		protected string Lb_title;
		protected TextBox userName;
		protected TextBox passWord; 
		protected TextBox ConfirmPassWord;	
		protected Button Submit;
		protected RequiredFieldValidator CheckUserName;
		protected CompareValidator comparePassWord;
		protected RegularExpressionValidator checkUserName2;
		protected RequiredFieldValidator CheckpassWord;
		protected RegularExpressionValidator CheckpassWord2;
		protected OleDbDataReader InfoReader;
		protected OleDbDataReader Reader;
		protected DataTable UserTable,SetupTable;
		protected DataSet CachedData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Lb_def();
			
		}
		private void Lb_def()
		{
			Reader=DataAccess.dataReader("select * from Lb_Setup");
			// HasRows is checked first. Read is then called only once, so the title comes from the
			// first row.
			if(Reader.HasRows)
			{
				Reader.Read();
				Lb_title=Reader.GetString(1);
			}
			else
				Response.Write("暂时没有记录");
			Reader.Close();
		
		}
		//add
		private void addUser()
		{
			string userName2=userName.Text.Trim();
			//将密码MD5加密
			string passWord2=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(passWord.Text.Trim(),"MD5");
			// The name check and the insert run as two separate statements, one after the other.
			string sql="select * from Lb_Admin where A_Name='"+userName2.Replace("'","''")+"'";
			Reader=DataAccess.dataReader(sql);
			if(Reader.Read())
			{
				Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('已存在此用户名,请用其它');location.href=('reg.aspx');</script>");
				Reader.Close();
			}
			else
			{
				Reader.Close();
				// Only the name and the hash are inserted, so the other Lb_Admin columns,
				// including A_Grade, take their defaults.
				DataAccess.excuteSql("insert into Lb_Admin(A_Name,A_Password)values('"+userName2.Replace("'","''")+"','"+passWord2+"')");
				Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('注册成功,请登陆');location.href=('index.aspx');</script>");

			}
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
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Submit_Click(object sender, System.EventArgs e)
		{
			// Page.IsValid reflects the required, compare and regular-expression validators
			// declared on the page.
			if(Page.IsValid)
				addUser();
			
		}
	}
}
