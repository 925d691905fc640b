/*
 * Static helpers that run SQL text against the database named in web.config, each opening its own
 * connection. They return a reader that closes its connection when it is closed, a filled
 * DataTable, or nothing for statements.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Web;
namespace news.DAL
{
	/// <summary>
	/// 数据访问类: 连接字符串取自 web.config
	/// </summary>
	public class DataAccess
	{
		/// <summary>
		/// Appends the physical path that dbPath maps to onto the strConn setting. It is computed
		/// once, when the class is first used, so a current HttpContext must exist at that moment.
		/// </summary>
		public static string strConn=ConfigurationSettings.AppSettings["strConn"]+HttpContext.Current.Server.MapPath(ConfigurationSettings.AppSettings["dbPath"]);

		//返回数据读取器, 关闭读取器时同时关闭连接
		public static OleDbDataReader dataReader(string sql)
		{
			OleDbConnection conn=new OleDbConnection(strConn);
			OleDbCommand cmd=new OleDbCommand(sql,conn);
			conn.Open();
			// The caller must Close the returned reader, because that is the only point where this
			// connection is released.
			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}

		//返回数据表
		public static DataTable dataTable(string sql)
		{
			OleDbDataAdapter da=new OleDbDataAdapter(sql,strConn);
			DataSet ds=new DataSet();
			da.Fill(ds,"table");
			return ds.Tables["table"];
		}

		//执行SQL语句
		public static void excuteSql(string sql)
		{
			OleDbConnection conn=new OleDbConnection(strConn);
			OleDbCommand cmd=new OleDbCommand(sql,conn);
			conn.Open();
			cmd.ExecuteNonQuery();
			conn.Close();
		}
	}
}
