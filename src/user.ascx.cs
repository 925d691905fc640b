/*
 * A login box user control. Page_Load copies the username and grade from the UserInfo cookie into
 * fields for the markup, and on first load attaches a client-side empty check to the login button.
 * Login hashes the password, looks for a matching Lb_Admin row, and on success writes UserInfo
 * with the username, grade and a sign value, then redirects to index.aspx. Logout expires that
 * cookie.
 */
namespace Lb_news{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb ;

	public class LoginControl : System.Web.UI.UserControl{
		protected string LbUserName;
		protected System.Web.UI.WebControls.DropDownList LoginTime;
		protected System.Web.UI.HtmlControls.HtmlInputText username;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
		protected string LbUserGrade;
		protected System.Data.OleDb.OleDbDataReader FirstReader;
		protected System.Data.OleDb.OleDbDataReader Reader;
	
		
		protected System.Data.DataTable FirstTable;
		protected System.Data.DataTable SecondTable;
		
		private void Page_Load(object sender, System.EventArgs e){
			if(Request.Cookies["UserInfo"]!=null){
				HttpCookie mycookie=Request.Cookies["UserInfo"];
				// A UserInfo cookie missing username or grade makes ToString throw.
				LbUserName=mycookie.Values["username"].ToString();
				LbUserGrade=mycookie.Values["grade"].ToString();
			}
			if(!Page.IsPostBack)
				Submit1.Attributes.Add("OnClick","return checkLoginEmpty();");
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e){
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
		private void InitializeComponent(){    
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Submit2.ServerClick += new System.EventHandler(this.Submit2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			string LoginOut=LoginTime.SelectedItem.Value;
			string Lb_Admin=username.Value;
			// HashPasswordForStoringInConfigFile returns the MD5 digest as uppercase hex, so
			// A_Password must hold that same form to match.
			string Lb_Pwd=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password.Value,"MD5");
			// Single quotes in the name are doubled; the hash contains only hex characters.
			Reader = news.DAL.DataAccess.dataReader("select * from Lb_Admin  where A_Name='"+Lb_Admin.Replace("'","''")+"' and A_Password='"+Lb_Pwd+"'");
			if (Reader.Read())
			{
				// LoginTime value 1 leaves Expires unset, so the cookie lasts only for the browser
				// session; any other value makes it never expire.
				if(LoginOut=="1")
				{
					HttpCookie mycookie=new HttpCookie("UserInfo");
					// Column 1 is the stored account name, not the typed text.
					mycookie.Values.Add("username",Reader.GetString(1));
					mycookie.Values.Add("grade",Reader["A_Grade"].ToString());
					// Sign reads the username and grade already added, so these three Add calls
					// must stay in this order.
					mycookie.Values.Add("sign",news.app.APP.Sign(mycookie.Values["username"],mycookie.Values["grade"]));
					Response.AppendCookie(mycookie);
				}
				else
				{
					HttpCookie mycookie=new HttpCookie("UserInfo");
					mycookie.Values.Add("username",Reader.GetString(1));
					mycookie.Values.Add("grade",Reader["A_Grade"].ToString());
					mycookie.Values.Add("sign",news.app.APP.Sign(mycookie.Values["username"],mycookie.Values["grade"]));
					mycookie.Expires =System.DateTime.MaxValue;
					Response.AppendCookie(mycookie);
				}
				// The reader is closed before Redirect because Redirect ends the request.
				Reader.Close();
				Response.Redirect("index.aspx");
			}
			else
			{
				Reader.Close();
				this.Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('用户名或者密码错误');location.href=('index.aspx');</script>");
			}

		}

		private void Submit2_ServerClick(object sender, System.EventArgs e)
		{
			if(Request.Cookies["UserInfo"]==null)
			{
				Response.Redirect("index.aspx");
			}
			else
			{
				HttpCookie mycookie=Request.Cookies["UserInfo"];    
				// A date ten days back makes the browser discard the cookie; the request cookie
				// object is reused to send it.
				mycookie.Expires=System.DateTime.Now.AddDays(-10);
				Response.Cookies.Add(mycookie);
				Response.Redirect("index.aspx");
			}
		}

	}
}
