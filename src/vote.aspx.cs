/*
 * A poll page. Every request, postbacks included, loads the newest poll with v_index=1, storing
 * its title and its id in Session["vid"], or "0" when there is none. It then rebuilds a radio list
 * named radio1 from that poll's options. Voting compares the Voted cookie with the session id,
 * then increments the count of the option matching the posted choice and records the id in a
 * never-expiring cookie. The results button opens voteview.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb ;
using news.DAL;

namespace Lb_news
{
	public class VotePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected string LbVotetitle;
		protected int VoteId;
		protected System.Data.OleDb.OleDbDataReader FirstReader;
		protected System.Data.OleDb.OleDbDataReader Reader;
	
		
		protected System.Data.DataTable FirstTable;
		protected System.Data.DataTable SecondTable;
		
		protected System.Data.DataSet ResultSet;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Order matters: the option query reads the Session["vid"] set by LbNewsVote.
			LbNewsVote();
			LbNewsVoteOption();
			
		}

		private void LbNewsVote()
		{
			Reader = DataAccess.dataReader("select * from Lb_Vote where v_index=1 order by v_stime desc");
			if(Reader.HasRows)
			{
				Reader.Read();
				this.LbVotetitle=Reader.GetString(1);
				// Stored as a string; the vote handler and voteview.aspx both read this value.
				Session["vid"] = Reader.GetValue(0).ToString();
			}
			else
			{
				Response.Write("暂时没有记录");
				Session["vid"] = "0";
			}
			Reader.Close();
		}
		
		private void LbNewsVoteOption()
		{
			Reader = DataAccess.dataReader("select * from Lb_VoteOption where o_vid="+Session["vid"]+"");
			if(Reader.HasRows)
			{
				RadioButtonList option = new RadioButtonList();
				while(Reader.Read())
				{
					// Each option comes from column 1, and the item's text also serves as its
					// value.
					option.Items.Add(Reader.GetString(1));
				}
				// The first option is preselected, so a vote always posts a choice.
				option.SelectedIndex = 0;
				// The ID is the form field name that Button1_Click reads.
				option.ID ="radio1";
				PlaceHolder1.Controls.Add(option);
			}
			else
				Response.Write("暂时没有记录");
			Reader.Close();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			
			// Only blocks a repeat vote on the same poll; a cookie holding an older poll id allows
			// voting on the new one.
			if(Request.Cookies["Voted"]!=null && int.Parse(Request.Cookies["Voted"].Values["voteId"].ToString())==(int.Parse(Session["vid"].ToString())))
			{
				
				this.Page.RegisterStartupScript("btnSave_Click","<script language='javascript'>alert('你已经投了票');location.href=('index.aspx');</script>");
			}
			else
			{
				
				Reader = DataAccess.dataReader("select * from Lb_VoteOption where o_vid="+Session["vid"]+"");
				{
				if(Reader.HasRows)
				{
					while(Reader.Read())
					{
						if(Request.Form["radio1"] == Reader["o_option"].ToString())
						{
							int oid=(int)Reader["o_id"];
							// Closing before excuteSql releases the reader before the update runs;
							// the Close after the loop covers the case where no option matched.
							Reader.Close();
							DataAccess.excuteSql("update Lb_VoteOption set o_count=o_count+1 where o_id="+oid+"");
							Response.Write("<script>alert('投票成功');window.open('voteview.aspx','_blank','width=600,height=300')</script>");
							break;
						}
					}
					Reader.Close();
				}
				else
					Response.Write("暂时没有记录");
				}
				// The Voted cookie is written whether or not an option matched.
				HttpCookie mycookie=new HttpCookie("Voted");
				mycookie.Values.Add("voteId",Session["vid"].ToString());
				mycookie.Expires =System.DateTime.MaxValue; 
				Response.AppendCookie(mycookie);
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.open('voteview.aspx','_blank','width=600,height=300')</script>");
		}
	}
}
