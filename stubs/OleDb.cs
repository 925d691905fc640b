// 替身 (stand-in): Jet OLE DB 提供程序的替代品, 不是微软的 System.Data.OleDb。
// 本机没有 Jet 引擎, Mono 的 System.Data.OleDb 只抛 NotImplementedException, 所以站点的程序集里
// 编入这几个同名类型 (编译中的类型优先于 System.Data 的, 警告 CS0436), 只含站点调用的成员,
// 把工作交给 SQLite (Mono.Data.Sqlite):
// - 连接串的 Data Source 就是数据库文件;
// - 页面写的 SQL 照原样执行, 只把 Jet 的 "select top N ..." 与 mid( 译为 SQLite 的 "... limit N" 与 substr(;
// - 整数按 Jet 的长整型以 Int32 返回;
// - SQLite 的错误以 OleDbException 抛出。
namespace System.Data.OleDb
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Text.RegularExpressions;
	using Mono.Data.Sqlite;

	public class OleDbConnection
	{
		internal SqliteConnection Connection;

		public OleDbConnection(string connectionString)
		{
			string file=Regex.Match(connectionString,@"Data Source\s*=\s*([^;]*)",RegexOptions.IgnoreCase).Groups[1].Value.Trim();
			Connection=new SqliteConnection("Data Source="+file+";Version=3");
		}

		public void Open()
		{
			Connection.Open();
		}

		public void Close()
		{
			Connection.Close();
		}
	}

	public class OleDbCommand
	{
		private SqliteCommand Command;

		public OleDbCommand(string cmdText,OleDbConnection connection)
		{
			Command=new SqliteCommand(Jet(cmdText),connection.Connection);
		}

		//Jet 的 select top N 与 mid( 译为 SQLite 的写法
		private static string Jet(string sql)
		{
			sql=Regex.Replace(sql,@"\bmid\(","substr(",RegexOptions.IgnoreCase);
			Match top=Regex.Match(sql,@"^\s*select\s+top\s+(\d+)\s+(.*)$",RegexOptions.IgnoreCase|RegexOptions.Singleline);
			if(top.Success)
				sql="select "+top.Groups[2].Value+" limit "+top.Groups[1].Value;
			return sql;
		}

		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			try
			{
				return new OleDbDataReader(Command.ExecuteReader(behavior));
			}
			catch(SqliteException e)
			{
				throw new OleDbException(e);
			}
		}

		public int ExecuteNonQuery()
		{
			try
			{
				return Command.ExecuteNonQuery();
			}
			catch(SqliteException e)
			{
				throw new OleDbException(e);
			}
		}
	}

	public class OleDbDataReader
	{
		internal SqliteDataReader Reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			Reader=reader;
		}

		//SQLite 的 INTEGER 与 count(*) 是 Int64, Jet 的长整型是 Int32
		private static object Jet(object value)
		{
			if(value is long)
				return (int)(long)value;
			return value;
		}

		public bool HasRows
		{
			get{return Reader.HasRows;}
		}

		public bool Read()
		{
			return Reader.Read();
		}

		public void Close()
		{
			Reader.Close();
		}

		public object GetValue(int i)
		{
			return Jet(Reader.GetValue(i));
		}

		public object this[string name]
		{
			get{return GetValue(Reader.GetOrdinal(name));}
		}

		public int GetInt32(int i)
		{
			return (int)GetValue(i);
		}

		public string GetString(int i)
		{
			return Reader.GetString(i);
		}

		public DateTime GetDateTime(int i)
		{
			return Reader.GetDateTime(i);
		}
	}

	public class OleDbDataAdapter
	{
		private string SelectText;
		private string ConnectionString;

		public OleDbDataAdapter(string selectCommandText,string selectConnectionString)
		{
			SelectText=selectCommandText;
			ConnectionString=selectConnectionString;
		}

		public int Fill(DataSet dataSet,string srcTable)
		{
			OleDbConnection conn=new OleDbConnection(ConnectionString);
			conn.Open();
			OleDbDataReader reader=new OleDbCommand(SelectText,conn).ExecuteReader(CommandBehavior.CloseConnection);
			DataTable table=dataSet.Tables.Add(srcTable);
			for(int i=0;i<reader.Reader.FieldCount;i++)
			{
				Type type=reader.Reader.GetFieldType(i);
				table.Columns.Add(reader.Reader.GetName(i),type==typeof(long)?typeof(int):type);
			}
			while(reader.Read())
			{
				object[] values=new object[table.Columns.Count];
				for(int i=0;i<values.Length;i++)
					values[i]=reader.GetValue(i);
				table.Rows.Add(values);
			}
			reader.Close();
			return table.Rows.Count;
		}
	}

	public class OleDbException : DbException
	{
		internal OleDbException(SqliteException e) : base(e.Message,e)
		{
		}
	}
}
