/*
 * Shows poll results for the poll id stored in Session["vid"]. LbVoteView is public and called
 * from markup, since Page_Load does nothing. It sums the option counts, writes a title row, then
 * writes one row per option with its share and a bar, and ends with a total row. Any failure is
 * caught and only closes the reader.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using news.DAL ;

namespace Lb_news
{
	public class voteview : System.Web.UI.Page
	{
		protected System.Data.OleDb.OleDbDataReader Reader;
		protected System.Data.OleDb.OleDbDataReader SecondReader;
		protected int total;
		protected string PercentText;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		public void LbVoteView()
		{
			try
			{
				Reader = DataAccess.dataReader("select sum(o_count) as s1 from Lb_VoteOption where o_vid="+Session["vid"]+"");
				Reader.Read();
				string t=Reader.GetValue(0).ToString();
				// With no options, the sum is DBNull, whose text is empty, so int.Parse throws and
				// the catch ends the output.
				total=int.Parse(t);
				Reader.Close();

				Reader = DataAccess.dataReader("select * from Lb_Vote where v_id="+Session["vid"]+"");
				Reader.Read();
				string v =(string)(Reader["v_title"]);
				Response.Write("<table width='550' class='border'  cellSpacing='0' cellPadding='0'align='center'  border='0'><tr  height='25'><td colspan='3' align='center' class='title'>"+v+"</td></tr><tr height='10'><td  class='tdbg' colspan='3'></td></tr>");
				Reader.Close ();
				Reader = DataAccess.dataReader("select * from Lb_VoteOption where o_vid="+Session["vid"]+"");
				if(Reader.HasRows)
				{
					while (Reader.Read())
					{
				
						int c = (int)(Reader["o_count"]);
						// Worked case: 3 votes out of 12 gives d = 0.25, shown with the p format
						// as about 25%, and a bar width of 75.
						float d = ((float)c)/total;
						if (c==0)
							PercentText="还没有人投票";
						else	
							PercentText = d.ToString("p");
						// The full share maps to a 300-pixel middle bar image.
						float l = d*300;
						Response.Write ("<tr height='25'><td class='tdbg'>"+Reader.GetString(1)+"</td><td class='tdbg'><img src='pic/voteBar_l.gif'/><img src='pic/voteBar_m.gif' height='20' width='"+l+"'/><img src='pic/voteBar_r.gif' /></td><td align='left' class='tdbg'>占:"+PercentText+"\u3000得["+c+"]票</td></tr>");
		
					}
					Reader.Close();
				}
				else
					Response.Write("暂时没有记录");
				Response.Write("<tr><td colspan='3' align='center' class='tdbg'>总投票人数："+total+"</td></tr><tr height='10'><td  class='tdbg' colspan='3'></td></tr></table>");
			}
			catch
			{
				// Only the reader is closed; table markup already written stays in the response.
				if(Reader!=null) Reader.Close();
			}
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
