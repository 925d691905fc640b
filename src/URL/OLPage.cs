namespace URL
{
	/// <summary>
	/// 正文页 (show.aspx) 的基类
	/// </summary>
	public class OLPage : System.Web.UI.Page
	{
	}
}
