/*
 * Gives pages one OleDb connection per instance for reader queries, plus a grade check on the
 * UserInfo cookie that sends visitors below a required grade to index.aspx. DBopen must run before
 * ExecuteOleDbDataReader, and the reader uses that shared connection until DBclose.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using news.DAL;
namespace Lb_news
{
	/// <summary>
	/// 数据库连接与用户权限检查 (main.aspx, upload.aspx)
	/// </summary>
	public class Conn
	{
		/// <summary>
		/// Filled by CheckCookies only when the visitor passes the check.
		/// </summary>
		public int grade;
		protected OleDbConnection Connection;

		public void DBopen()
		{
			Connection=new OleDbConnection(DataAccess.strConn);
			Connection.Open();
		}

		public void DBclose()
		{
			Connection.Close();
		}

		public OleDbDataReader ExecuteOleDbDataReader(string sql)
		{
			OleDbCommand cmd=new OleDbCommand(sql,Connection);
			return cmd.ExecuteReader(CommandBehavior.Default);
		}

		//没有登录或权限低于 n 的用户转到首页(登录框在首页)
		public void CheckCookies(int n)
		{
			HttpCookie myCookie=HttpContext.Current.Request.Cookies["UserInfo"];
			// A cookie whose grade value is missing or not a number makes int.Parse throw here.
			if(myCookie==null || int.Parse(myCookie.Values["grade"])<n)
				HttpContext.Current.Response.Redirect("index.aspx");
			else
				grade=int.Parse(myCookie.Values["grade"]);
		}
	}
}
