/*
 * Shows one guestbook entry, chosen by the id query value, with its replies, and takes new
 * replies. On first load, title1 reads the entry's HTML-encoded title into the title field. show
 * writes the entry, then the first admin reply, then every reply with no name as a numbered list,
 * each from its own query on the shared ReplyReader. Submit1_ServerClick stores a reply and sends
 * the browser back to the same entry through a startup script.
 */
namespace Lb_news
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Data.OleDb;
    using System.Web.UI.HtmlControls;
    using news.app;
    using news.DAL;


    public class display : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox Textbox3;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
        protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
        protected OleDbDataReader ReplyReader;
        protected OleDbDataReader TitleReader;
        protected DataTable TitleTable, ReplyTable;
        /// <summary>
        /// Empty unless title1 found the entry. title1 runs only on first load, so on a postback
        /// this stays empty.
        /// </summary>
        protected string title = "";

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!(this.Page.IsPostBack))
                title1();

        }


        private void title1()
        {
            // int.Parse throws on a missing or non-numeric id, which fails the page before
            // anything is written.
            TitleReader = DataAccess.dataReader("select * from lb_guestbook where id=" + int.Parse(Request["id"]) + "");
            if (TitleReader.Read())
            {
                title = HttpUtility.HtmlEncode(TitleReader["title"].ToString());
            }
            TitleReader.Close();
        }
        public void show()
        {
            ReplyReader = DataAccess.dataReader("select * from lb_guestbook where id=" + int.Parse(Request["id"]) + "");
            // The table is opened before the lookup, so it is written and closed even when no
            // entry matches.
            Response.Write("<table cellSpacing=0 cellPadding=0 width=600 align=center border=0>");
            if (ReplyReader.Read())
            {
                Response.Write("<tr height=25 align=center><td class=title><b>" + "标题：" + HttpUtility.HtmlEncode(ReplyReader["title"].ToString()) + "</b></td></tr>");
                Response.Write("<tr height=25 align=center><td class=tdbg>" + "姓名：" + HttpUtility.HtmlEncode(ReplyReader["name"].ToString()) + "　email：" + HttpUtility.HtmlEncode(ReplyReader["email"].ToString()) + "　发表于" + ReplyReader["addtime"].ToString() + "</td></tr>");
                Response.Write("<tr><td class=tdbg height=100 align=top>" + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(ReplyReader["content"].ToString()) + "</td></tr>");
            }
            ReplyReader.Close();
            // Rows named admin hold the admin reply; only the first one found is shown.
            String sql = "select * from lb_reply where body=" + int.Parse(Request["id"]) + " and name='admin'";
            ReplyReader = DataAccess.dataReader(sql);
            if (ReplyReader.Read())
                Response.Write("<tr><td class=tdbg><span style='color:blue'>" + "管理员回复: <br>" + ReplyReader["huifu"] + "</spn></td></tr>");
            ReplyReader.Close();
            Response.Write("</table>");
            // Replies with a null name are listed as visitor replies, numbered from 1 in the order
            // the reader returns them.
            ReplyReader = DataAccess.dataReader("select * from lb_reply where body=" + int.Parse(Request["id"]) + " and name is null");
            Response.Write("<br><table cellSpacing=0 cellPadding=0 width=600 align=center border=0><tr><td>网友回复</td></tr></table>");
            int id = 1;
            while (ReplyReader.Read())
            {
                Response.Write("<table cellSpacing=0 cellPadding=0 width=600 align=center border=0>");
                Response.Write("<TR><TD>" + id + "．" + HttpUtility.HtmlEncode(ReplyReader["huifu"].ToString()) + "(" + ReplyReader["replytime"] + ")</a></TD></TR>");
                Response.Write("</table>");
                id++;
            }
            ReplyReader.Close();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Submit1_ServerClick(object sender, System.EventArgs e)
        {
            // Single quotes become spaces because the text is placed between quotes in the insert
            // string, so it's turns into it s. The length test below runs on this trimmed,
            // replaced text.
            String hf = Textbox3.Text.Trim().Replace("'", " ");

            // Over 500 characters, nothing is stored; the script shows an alert and reloads the
            // entry page.
            if (hf.Length > 500)
                Page.RegisterStartupScript("btnSave_Click", "<script language='javascript'>alert('字数超过500字)！');location.href=('display.aspx?id=" + int.Parse(Request["id"]) + "');</script>");
            else
            {
                // Stores the entry id as body, the reply text and the client address; no value is
                // given for the name column.
                String insertstr = "insert into lb_reply(body,huifu,lastip)" +
                     "values(" + int.Parse(Request["id"]) + ",'" + hf + "','" + Request.UserHostAddress.ToString() + "')";
                DataAccess.excuteSql(insertstr);
                // Both branches register under the same key, and only one of them runs per click.
                Page.RegisterStartupScript("btnSave_Click", "<script language='javascript'>alert('添加成功！');location.href=('display.aspx?id=" + int.Parse(Request["id"]) + "');</script>");
            }

        }

    }
}
