/*
 * Search results page. On the first request it loads the site title and the class drop-down, runs
 * ClassData to query news by the classid and key query values into ClassDataGrid, and then builds
 * the page-jump list from the grid's PageCount. PageButtonClick moves CurrentPageIndex, then calls
 * ClassData and JpData again, because the grid's data is not kept across postbacks. The search box
 * redirects back to this page with new query values. The list methods write side-column HTML to
 * Response in the same way as the front page.
 */
using System;
using System.Data;
using System.Web;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using news.DAL;
using news.app;
namespace Lb_news
{
	public class search : System.Web.UI.Page
	{
		protected OleDbDataReader InfoReader;
		protected OleDbDataReader Reader;
		protected DataTable ResultTable,SetupTable;
		protected DataSet CachedData;
		protected string Lb_title;
		protected string Lb_classname;
		protected string LbUserName;
		
		protected DataGrid ClassDataGrid;
		protected Label seaResult;
		protected string ClassId;
		protected string LbUserGrade;
		protected int LeftItemCount=0;
		protected DropDownList LoginTime;
		protected HtmlInputText username;
		protected HtmlInputText password;
		protected HtmlInputButton Submit1;
		protected HtmlInputButton Submit2;
		//下面的控件为搜索框
		protected DropDownList ddl_className;
		protected TextBox keyWord;
		protected Button Submit;
		//分页控件
		protected LinkButton PagerButton1;
		protected LinkButton PagerButton2;
		protected LinkButton PagerButton3;
		protected LinkButton PagerButton4;
		protected Label CurrentIndex1;
		protected Label PageCount1;
		protected Label CurrentPage;
		protected DropDownList PageJumpList;
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			Submit.Attributes.Add("OnClick","return checkSearchEmpty();");
			// The user name and grade are read only when the UserInfo cookie exists, so otherwise
			// both stay null.
			if(Request.Cookies["UserInfo"]!=null)
			{
				HttpCookie myCookie = Request.Cookies["UserInfo"];

				LbUserName=myCookie.Values["username"].ToString();
				LbUserGrade=myCookie.Values["grade"].ToString();
			}
			if(!this.Page.IsPostBack)
			{
				Lb_def();
				Listddl_className();
				ClassData();
				// Passing -1 skips the selection step, so the first page number stays selected.
				JpData(-1);
			}
		}
		//站点名称
		private void Lb_def()
		{
			Reader=DataAccess.dataReader("select * from Lb_Setup");
			if(Reader.Read())			
				Lb_title=Reader.GetString(1);
			Reader.Close();
		}
		//跳页的下拉框
		private void JpData(int def)
		{
			ArrayList al=new ArrayList();
			// PageCount is only known after DataBind, so this must run after ClassData. Three
			// pages give the items 1, 2 and 3.
			for(int i=1;i<ClassDataGrid.PageCount+1;i++)
				al.Add(i);
			PageJumpList.DataSource=al;
			PageJumpList.DataBind();
			if(def!=-1)
			{
				// FindByValue returns null when no item has that value. This line then throws, for
				// example for 4 when PageCount is 3.
				PageJumpList.Items.FindByValue(def.ToString()).Selected=true;
			}

		}

		//显示类别名称
		private void Listddl_className()
		{
			//查询语句
			ResultTable=DataAccess.dataTable("select * from Lb_Class");
			ddl_className.DataSource=ResultTable;
			ddl_className.DataTextField="C_Name";
			ddl_className.DataValueField="C_Id";
			ddl_className.DataBind();
			ListItem li1=new ListItem("全部","");
			ddl_className.Items.Insert(0,li1);
		}
		//列出记录(类别内容)
		private void ClassData()
		{
			// Adding "" turns a missing key into an empty string. The query then uses like '%%'
			// and matches every non-null title.
			string strKey=(Request["key"]+"").Replace("'","''");
			string strSelect="";
			//判断‘类别’选中为“全部”时就执行下面的，否则执行判断后面的
			if(Request["ClassId"]==""||Request["ClassId"]==null)
				strSelect="select * from Lb_News where n_title like '%"+strKey+"%' order by n_date desc";
			else
				strSelect="select * from Lb_News where n_cid="+int.Parse(Request["ClassId"])+" and n_title like '%"+strKey+"%' order by n_date desc";
			ResultTable=DataAccess.dataTable(strSelect);
			ClassDataGrid.DataSource=ResultTable;
			ClassDataGrid.DataBind();
			// With page index 0 of 3 pages, the two lines give 第1页/共3页.
			CurrentPage.Text="第"+(ClassDataGrid.CurrentPageIndex+1)+"页";
			CurrentPage.Text=CurrentPage.Text+"/共"+ClassDataGrid.PageCount+"页";
		}
		//跳转到正文页
		public string Format2(object str)
		{
			return "show.aspx?nid="+str.ToString();
		}
		//连接到正文标题和正文页
		public string Link(object str)
		{
			// Runs one extra query for every call to fetch the title, so a grid of 20 rows makes
			// 20 queries.
			return "<a href=show.aspx?nid="+str.ToString()+" target=_blank>"+APP.getString("select n_title from Lb_News where n_id="+str.ToString()+"")+"</a>";
		}
		//调用类别列表
		public void leftViewClass()
		{
			Reader = DataAccess.dataReader("select * from Lb_Class");
			Response.Write("<tr>");
			while(Reader.Read())
			{
				Response.Write("<TD><IMG height=11 src='pic/index_left1.gif' width=11 border=0><a href=class.aspx?classid="+Reader.GetInt32(0)+">"+Reader.GetString(1)+"</a></TD>");
				LeftItemCount++;
				if(LeftItemCount%2==0)
					Response.Write("</tr><tr>");	
			}
			Response.Write("</tr>");
			Reader.Close();			
		}
		//热点新闻
		public void list_hot()
		{
			Reader=DataAccess.dataReader("select top 8 * from Lb_news where n_check=1 and n_hit>100 order by n_hit desc");
			while(Reader.Read())
			{
				Response.Write("·<a href=show.aspx?nid="+Reader["n_id"]+" target='_blank'>"+Reader.GetString(5)+"</a><br>");
			}
			Reader.Close();	
		}
		//编辑推荐
		public void list_commend()
		{
			Reader=DataAccess.dataReader("select top 8 * from Lb_news where n_check=1 and n_commend=1 order by n_date desc");
			while(Reader.Read())
			{
				Response.Write("·<a href=show.aspx?nid="+Reader["n_id"]+" target='_blank'>"+Reader.GetString(5)+"</a><br>");
			}
			Reader.Close();	
		}
		//返回子字符串
		public string Format(object str)
		{
			// Passes the text through APP.ParseTags first and then through APP.Format.
			return APP.Format(APP.ParseTags(str.ToString()));
		}
		//最新新闻
		public void list_news()
		{
			Reader=DataAccess.dataReader("select top 8 * from Lb_news where n_check=1 order by n_date desc");
			while(Reader.Read())
			{
				Response.Write("·<a href=show.aspx?nid="+Reader["n_id"]+" target='_blank'>"+Reader.GetString(5)+"</a><br>");
			}
			Reader.Close();	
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

		private void ClassDataGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			ClassDataGrid.CurrentPageIndex=e.NewPageIndex;
			ClassDataGrid.DataBind();
		}

		private void Submit2_ServerClick(object sender, System.EventArgs e)
		{
			if(Request.Cookies["UserInfo"]==null)
			{
				Response.Redirect("index.aspx");
			}
			else
			{
				HttpCookie myCookie=Request.Cookies["UserInfo"];
				// Setting the expiry ten days in the past makes the browser drop the UserInfo
				// cookie.
				myCookie.Expires=DateTime.Now.AddDays(-10);
				Response.Cookies.Add(myCookie);
				Response.Redirect("index.aspx");
			}
		}

		private void Submit_Click(object sender, System.EventArgs e)
		{
			string keyWord2=keyWord.Text.Trim();
			ClassId=ddl_className.SelectedItem.Value.Trim();
			Response.Redirect("search.aspx?classid="+ClassId+"&key="+HttpUtility.UrlEncode(keyWord2)+"");
		}
		//以下是页面代码
		public void PageButtonClick(object sender,EventArgs e)
		{
			// The four pager buttons differ only in CommandArgument: next, prev, last or first.
			string arg=((LinkButton)sender).CommandArgument;

			switch(arg)
			{
				case "next":
					// Bounds checks keep the index between 0 and PageCount-1. next on the last
					// page and prev on the first page do nothing.
					if(ClassDataGrid.CurrentPageIndex < (ClassDataGrid.PageCount-1))
						ClassDataGrid.CurrentPageIndex += 1;
					break;
				case "prev":
					if(ClassDataGrid.CurrentPageIndex > 0)
						ClassDataGrid.CurrentPageIndex -= 1;
					break;
				case "last":
					ClassDataGrid.CurrentPageIndex = ClassDataGrid.PageCount-1;
					break;
				case "first":
					ClassDataGrid.CurrentPageIndex = 0;
					break;
				default:
					break;
			}

			// Captured before ClassData rebinds, and converted to the one-based value used by the
			// jump list items.
			int currentPageIndex=ClassDataGrid.CurrentPageIndex+1;

			// The grid's data is not kept across postbacks, so the query is run and bound again at
			// the new page index.
			ClassData();
			JpData(currentPageIndex);
		}

	}
}
