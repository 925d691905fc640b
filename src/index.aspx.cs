/*
 * Renders the public front page of the news site. Page_Load fills the class search drop-down only
 * on the first request, and it reloads the site settings on every request. The public list methods
 * and leftViewClass each run a query and write HTML straight into Response when they are called.
 * They all reuse the Reader field, and each closes it before returning, so one must finish before
 * the next starts. Submit_Click sends the chosen class and the keyword to search.aspx as a query
 * string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using news.DAL;
using news.app;
namespace Lb_news
{
	public class index : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList ddl_className;
		protected string Lb_title;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.Button Submit;
		protected string ClassId;
		protected System.Web.UI.WebControls.TextBox keyWord;
		protected string Lb_scriptCode;
		protected string Lb_scriptName;
		protected DataSet CachedData;
		protected OleDbDataReader InfoReader;
		/// <summary>
		/// Shared by every list method. Each method opens it, reads to the end and closes it, so
		/// two of these methods must not run interleaved.
		/// </summary>
		protected OleDbDataReader Reader;
		protected DataTable ClassTable,NewsTable;
		/// <summary>
		/// The cell counters are fields rather than locals. A second call to the same method during
		/// one request therefore continues the count where the first call stopped.
		/// </summary>
		protected int LeftItemCount=0;
		protected int LinkItemCount=0;
		protected int SpareCounter=0;
		/// <summary>
		/// Counts the news cells in the current class block. list_index resets it after each class.
		/// </summary>
		protected int NewsItemCount=0;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// WebControl attributes are kept in view state. Adding this on the first request
				// is enough for the client check to stay on later postbacks.
				Submit.Attributes.Add("OnClick","return checkSearchEmpty();");
				// Bound only on the first request. On postback the list comes back from view
				// state, and rebinding it would lose the selection that Submit_Click reads.
				Listddl_className();
			}
			// Runs on every request because the title and script fields are plain fields and are
			// not kept across postbacks.
			Lb_Setup();
		}

		private void Lb_Setup()
		{
			InfoReader=DataAccess.dataReader("select * from Lb_Setup");
			if(InfoReader.Read())
			{
				// Reads the title by ordinal 1, so it depends on the column order of Lb_Setup.
				Lb_title=InfoReader.GetString(1);
				Lb_scriptName=(string)InfoReader["S_ScriptName"];
				Lb_scriptCode=(string)InfoReader["S_ScriptCode"];
			}
			InfoReader.Close();
		}

		//调用类别列表
		public void leftViewClass()
		{
			Reader = DataAccess.dataReader("select * from Lb_Class");
			Response.Write("<tr>");
			while(Reader.Read())
			{
				// Column 0 holds the class id used in the link, and column 1 holds the name shown.
				Response.Write("<TD><IMG height=11 src='pic/index_left1.gif' width=11 border=0><a href=class.aspx?classid="+Reader.GetInt32(0)+">"+Reader.GetString(1)+"</a></TD>");
				LeftItemCount++;
				// Puts two cells in each row. For example, three classes give <tr>A
				// B</tr><tr>C</tr>.
				if(LeftItemCount%2==0)
                    Response.Write("</tr><tr>");	
			}
			Response.Write("</tr>");
			Reader.Close();			
		}

		//列出搜索列表
		private void Listddl_className()
		{
			ClassTable=DataAccess.dataTable("select * from Lb_Class");
			ddl_className.DataSource=ClassTable;
			ddl_className.DataTextField="C_Name";
			ddl_className.DataValueField="C_Id";
			ddl_className.DataBind();
			// Inserted at index 0 after binding, with an empty value. Submit_Click then sends
			// classid= with nothing after it, and search.aspx treats that as no class filter.
			ListItem li1=new ListItem("全部","");
			ddl_className.Items.Insert(0,li1);
		}

		//头条新闻图
		public void list_picNews()
		{
			int k=0;
			// Selects the four newest approved news rows that are flagged as pictures.
			Reader = DataAccess.dataReader("select top 4 * from Lb_news where n_check=1 and n_ispic=1 order by n_date desc");
			Response.Write("<tr>");
			while(Reader.Read())
			{
					Response.Write("<td>");
					Response.Write("<TABLE cellSpacing=0 cellPadding=0 border=0 bgcolor=#FFFFFF>");
						Response.Write("<TBODY>");
						Response.Write("<TR>");
							Response.Write("<TD class=BgImgP colSpan=2><A href=show.aspx?nid="+Reader["n_id"]+" target='_blank'><IMG alt='"+Reader["n_title"]+"' src='"+Reader["n_spic"]+"'  border='0'></A></TD>");
						Response.Write("</TR>");
						Response.Write("</TBODY>");
					Response.Write("</TABLE>");
					Response.Write("</td>");
					Response.Write("<td>&nbsp;</td>");
				k++;
				// The query returns at most four rows, so k never reaches 8 and every picture
				// stays in one table row.
				if(k%8==0)
					Response.Write("</tr><tr>");
			}
			Reader.Close();
			Response.Write("</tr>");	
		}
		//热点新闻
		public void list_hot()
		{
			// Selects up to eight approved items with more than 100 hits, ordered from most hits
			// to fewest.
			Reader=DataAccess.dataReader("select top 8 * from Lb_news where n_check=1 and n_hit>100 order by n_hit desc");
			while(Reader.Read())
			{
				Response.Write("·<a href=show.aspx?nid="+Reader["n_id"]+" target='_blank'>"+Reader["n_title"]+"</a><br>");
			}
			Reader.Close();	
		}
		//滚动公告
		public void list_board()
		{
			Reader=DataAccess.dataReader("select S_Board from Lb_Setup");
			if(Reader.Read())
				Response.Write(Reader.GetString(0));
			Reader.Close();
		}

		//最新留言
		public void list_guest()
		{
			Reader=DataAccess.dataReader("select top 8 * from lb_guestbook  order by addtime desc");
			while(Reader.Read())
				Response.Write("·<a href=guest.aspx target='_blank'>"+HttpUtility.HtmlEncode(Reader["title"].ToString())+"</a><br>");
			Reader.Close();	
		}
		//友情链接
		public void list_link()
		{
			Reader = DataAccess.dataReader("select * from Lb_Links");
			Response.Write("<tr>");
			while(Reader.Read())
			{
				Response.Write("<TD><a href='"+Reader.GetString(3)+"' target='_blank'><img width='88' border='0' height='31' src='"+Reader.GetString(1)+"' alt='"+Reader.GetString(2)+"'></a></TD>");
				LinkItemCount++;
				// Puts five link logos in each row. The sixth logo starts a new row.
				if(LinkItemCount%5==0)
					Response.Write("</tr><tr>");
			}
			Response.Write("</tr>");
			Reader.Close();	
		}
		//编辑推荐
		public void list_commend()
		{
			Reader=DataAccess.dataReader("select top 8 * from Lb_news where n_check=1 and  n_commend=1 order by n_date desc");
			while(Reader.Read())
			{
				// The link text is read by position from the sixth column of Lb_news.
				Response.Write("·<a href=show.aspx?nid="+Reader["n_id"]+" target='_blank'>"+Reader.GetString(5)+"</a><br>");
			}
			Reader.Close();	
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

		//显示首页的新闻
		public void list_index()
		{
			//先将相关数据表连接查询，按照‘类别’对应‘新闻’的关系建一个关系DataRelation
			string strSelect="SELECT * FROM Lb_Class";
			// Fills one DataSet with the class table and the news table, so classes and news can
			// be paired in memory without one query per class.
			OleDbDataAdapter cmd=new OleDbDataAdapter(strSelect,DataAccess.strConn);
			DataSet ds=new DataSet();
			cmd.Fill(ds,"lbClass");
			// mid(n_title,1,20) gives the first 20 characters of the title as the column "title"
			// for display. The full n_title is still selected.
			string SQLSelect="SELECT mid(n_title,1,20) AS title,n_id,n_cid,n_hit,n_commend,n_index,n_title,n_date,n_check,n_path from Lb_News where n_check=1 and n_index=1 order by n_date desc";
			OleDbDataAdapter cmd2=new OleDbDataAdapter(SQLSelect,DataAccess.strConn);
			cmd2.Fill(ds,"lbNews");
			// Adding this relation also adds constraints by default. C_Id must be unique, and
			// every n_cid must match a class row, or Add throws.
			ds.Relations.Add("myrelation",ds.Tables["lbClass"].Columns ["C_Id"],ds.Tables["lbNews"].Columns["n_cid"]);
			//遍历父表(类别表)的每个记录，取得子表(新闻表)相应的记录的数组
			foreach(DataRow r1 in ds.Tables["lbClass"].Rows)//父表的行集合
			{
				// The child rows keep the order of lbNews, which is newest first.
				DataRow[] drList=r1.GetChildRows("myrelation");//子表的n行(类别列对应的n行新闻记录)
				//以下实现首页显示

				//表格标题头
				Response.Write("<TABLE cellSpacing='0' cellPadding=0 width='100%'><TBODY><TR>");
				//[红绿黄:-t-left(栏目标题框左),-t-mid（栏目标题框中),-t-right(栏目标题框右)] [蓝:-m-left(栏目内容框左），-m-mid(栏目内容框中），-m-right(栏目内容框右)]
				Response.Write("<TD class='lframe-t-left'></TD><TD class='lframe-t-mid'><SPAN class='lframe-t-text'>"+r1["C_Name"]+"</SPAN></TD><TD class='lframe-t-right'></TD>");
				Response.Write("</TR></TBODY></TABLE>");
				//表格主体
				Response.Write("<TABLE cellSpacing=0 cellPadding=0 width='100%'><TBODY><TR><TD class='mframe-m-left'></TD><TD class='mframe-m-mid'>");
				Response.Write("<TABLE cellSpacing=0 cellPadding=2 width='100%' border='0'><TBODY><tr>");			
				// Shows at most 12 items per class, two to a row, so there are up to six rows.
				for(int i=0;i<drList.Length && i<12 ;i++)
				{
					Response.Write("<td width=40%>");
					Response.Write("·<a href=show.aspx?nid="+drList[i]["n_id"].ToString()+" target='_blank'>"+drList[i]["title"].ToString()+"</a></td>");
					// The date is shown as month and day only, for example 03-07.
					Response.Write("<td width=10% align=right><span style='color:#696969;font-size:12px'>"+string.Format("{0:MM-dd}",drList[i]["n_date"])+"</span></td>");
					NewsItemCount++;
					if(NewsItemCount%2==0)
						Response.Write("</tr><tr>");
				}
				// Reset so each class block starts its pairing from zero.
				NewsItemCount=0;
				Response.Write("</tr></TBODY></TABLE></TD><TD class='mframe-m-right'></TD></TR></TBODY></TABLE><br>");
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
			string keyWord2=keyWord.Text.Trim();
			ClassId=ddl_className.SelectedItem.Value.Trim();
			// The class id is sent as it is, and only the trimmed keyword is URL-encoded.
			Response.Redirect("search.aspx?classid="+ClassId+"&key="+HttpUtility.UrlEncode(keyWord2)+"");
		}
	}
}
