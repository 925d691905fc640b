/*
 * Voting box control. On each load it looks up the newest vote flagged v_index=1, stores its id in
 * Session["vid"], and builds a radio list of that vote's options. AddVote1_ServerClick finds the
 * option whose text matches the posted radio value, adds one to its count, and writes a persistent
 * "Voted" cookie. That cookie holds the vote id and blocks a second vote on the same vote.
 */
namespace Lb_news
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using news.DAL;
	public class lbvote : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected OleDbDataReader InfoReader;
		protected OleDbDataReader Reader;
		protected DataTable VoteTable,VoteOptionsTable;

		protected string LbVotetitle;
		protected int VoteId;
		protected Label VoteError;
		protected HtmlInputButton AddVote1;
		protected HtmlInputButton Result1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)//只有第一次打开此页面时才执行
				Result1.Attributes.Add("OnClick","return dovote();");
			// The order matters: LbNewsVote sets Session["vid"], and LbNewsVoteOption reads it
			// straight afterwards.
			LbNewsVote();
			LbNewsVoteOption();
		}

		//投票主题
		private void LbNewsVote()
		{
			Reader=DataAccess.dataReader("select * from Lb_Vote where v_index=1 order by v_stime desc");
			if(Reader.Read())
			{
				LbVotetitle=Reader.GetString(1);
				// When no vote row is found, Session["vid"] is not cleared. A value left from an
				// earlier request still drives LbNewsVoteOption.
				Session["vid"]=Reader.GetValue(0).ToString();
			}
			else
			{
				VoteError.Text="暂时没有记录"; 
				AddVote1.Visible=false;
				Result1.Visible=false;
			}
			Reader.Close();
		}
		//投票选项
		private void LbNewsVoteOption()
		{
			if(Session["vid"]!=null)
			{
				Reader=DataAccess.dataReader("select * from Lb_VoteOption inner join Lb_Vote on Lb_VoteOption.o_vid=Lb_Vote.v_id where Lb_Vote.v_index=1 and Lb_VoteOption.o_vid="+Session["vid"]+"");
				RadioButtonList rbl=new RadioButtonList();
				while(Reader.Read())
				{
					rbl.Items.Add(Reader.GetString(1));
					rbl.SelectedIndex=0;
					// The ID radio1 is the name that AddVote1_ServerClick reads from the posted
					// form, behind the lbvote2$ container prefix.
					rbl.ID="radio1";
					PlaceHolder1.Controls.Add(rbl);
				}
				Reader.Close();
			}
			else
				VoteError.Text="暂时没有记录"; 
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
			this.AddVote1.ServerClick += new System.EventHandler(this.AddVote1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void AddVote1_ServerClick(object sender, System.EventArgs e)
		{
			// A vote is allowed when there is no Voted cookie, or when the cookie holds a
			// different vote id than the current one.
			if(Request.Cookies["Voted"]==null || Request.Cookies["Voted"].Values["voteId"].ToString()!= Session["vid"].ToString())
			{
				String sql1="select * from Lb_VoteOption where o_vid="+Session["vid"]+"";
				Reader=DataAccess.dataReader(sql1);
				while(Reader.Read())
				{
					// The posted value is the option text, so the match is made on o_option text
					// and not on o_id.
					if(Request.Form["lbvote2$radio1"]==Reader["o_option"].ToString())
					{
						int did=(int)Reader["o_id"];
						// The reader is closed before the update runs, and break then leaves the
						// loop.
						Reader.Close();
						string sql2="update Lb_VoteOption set o_count=o_count+1 where o_id="+did+"";
						DataAccess.excuteSql(sql2);
						Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('投票成功');location.href=('index.aspx');</script>");
						break;
					}
				}
				Reader.Close();
				// The cookie is written even when no option matched the posted value.
				HttpCookie myCookie=new HttpCookie("Voted");
				myCookie.Values.Add("voteId",Session["vid"].ToString());
				// DateTime.MaxValue as the expiry keeps the cookie for as long as the browser
				// holds it.
				myCookie.Expires=DateTime.MaxValue;
				Response.AppendCookie(myCookie);
			}
			else if(int.Parse(Request.Cookies["Voted"].Values["voteId"].ToString())==int.Parse(Session["vid"].ToString()))
				Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('你已经投了票');location.href=('index.aspx');</script>");	
		}
	}
}
