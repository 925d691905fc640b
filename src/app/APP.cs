/*
 * Shared page helpers: single-value queries through DataAccess, trimming of text for lists, and
 * the signature carried in the UserInfo cookie.
 */
using System;
using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using news.DAL;
namespace news.app
{
	/// <summary>
	/// 常用函数
	/// </summary>
	public class APP
	{
		//返回查询结果第一行第一列的字符串
		public static string getString(string sql)
		{
			string str="";
			OleDbDataReader Reader=DataAccess.dataReader(sql);
			// With no row, getString returns the empty string and getInt returns 0; GetInt32 needs
			// an integer first column.
			if(Reader.Read())
				str=Reader.GetValue(0).ToString();
			Reader.Close();
			return str;
		}

		//返回查询结果第一行第一列的整数
		public static int getInt(string sql)
		{
			int i=0;
			OleDbDataReader Reader=DataAccess.dataReader(sql);
			if(Reader.Read())
				i=Reader.GetInt32(0);
			Reader.Close();
			return i;
		}

		//去掉HTML标记
		public static string ParseTags(string str)
		{
			return Regex.Replace(str,"<[^>]*>","");
		}

		//返回子字符串
		public static string Format(string str)
		{
			// Strings longer than 60 characters keep their first 60 plus '...', so a 61-character
			// title is shown as 63 characters.
			if(str.Length>60)
				return str.Substring(0,60)+"...";
			return str;
		}

		//用户信息 cookie 的签名: 由机器密钥算出, 登录时写入, 每个请求核对 (Global)
		public static string Sign(string username,string grade)
		{
			// The signed text is the URL-encoded user name, '&', then the grade, so changing
			// either one changes the signature.
			return MachineKey.Encode(Encoding.UTF8.GetBytes(HttpUtility.UrlEncode(username)+"&"+grade),MachineKeyProtection.Validation);
		}
	}
}
