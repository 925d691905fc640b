/*
 * Lists guestbook entries, newest first, in a paged grid with a page-number jump list and
 * first/prev/next/last links. Every paging path sets LbNews_Article.CurrentPageIndex first and
 * then calls LbNews, which reloads the whole table and rebinds at that index; only PageButtonClick
 * also rebuilds the jump list. LbNews_Edit and ReplyCount are public helpers that build a row's
 * title link and its reply total.
 */
namespace Lb_news
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Data.OleDb;
    using news.app;
    using news.DAL;

    public class guest : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid LbNews_Article;
        protected System.Web.UI.WebControls.LinkButton PagerLinkOne;
        protected System.Web.UI.WebControls.LinkButton PagerLinkTwo;
        protected System.Web.UI.WebControls.LinkButton PagerLinkThree;
        protected System.Web.UI.WebControls.LinkButton PagerLinkFour;
        protected System.Web.UI.WebControls.Label CurrentIndex1;
        protected System.Web.UI.WebControls.Label PageCount1;
        protected System.Web.UI.WebControls.Label CurrentPage;
        protected System.Web.UI.WebControls.DropDownList Lb_jp;
        protected OleDbDataReader GuestReader;
        protected OleDbDataReader TitleReader;
        protected DataTable GuestTable, SecondTable;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!(this.Page.IsPostBack))
            {
                LbNews("def");
                JpData(-1);
            }
        }

        private void LbNews(string ShowType)
        {
            String strSql = "";
            // Only def sets a query, which selects all entries, newest first.
            if (ShowType == "def")
            {
                strSql = "select * from lb_guestbook order by addtime desc";
            }
            try
            {
                GuestTable = DataAccess.dataTable(strSql);
                LbNews_Article.DataSource = GuestTable;
                LbNews_Article.DataBind();
                CurrentPage.Text = "第" + (LbNews_Article.CurrentPageIndex + 1) + "页";
                CurrentPage.Text = CurrentPage.Text + "/共" + LbNews_Article.PageCount + "页";
            }
            catch (System.Data.OleDb.OleDbException Err)
            {
                // A database error is written into the response as text, and the grid is not
                // rebound.
                Response.Write(Err.ToString());
            }
        }

        private void JpData(int def)
        {
            ArrayList JpArray = new ArrayList();
            // Lists page numbers from 1 to PageCount; with 4 pages the items are 1, 2, 3 and 4.
            for (int i = 1; i < LbNews_Article.PageCount + 1; i++)
            {
                JpArray.Add(i);
            }
            Lb_jp.DataSource = JpArray;
            Lb_jp.DataBind();
            // -1 skips selection. Any other def must be a listed page number, because FindByValue
            // returns null for other values.
            if (def != -1) Lb_jp.Items.FindByValue(def.ToString()).Selected = true;
        }

        public string LbNews_Edit(object title, object id)
        {
            // The title is HTML-encoded; the id is placed in the link as given.
            return "<a href=display.aspx?id=" + id.ToString() + " target=_blank>" + HttpUtility.HtmlEncode(title.ToString()) + "</a>";
        }

        public string ReplyCount(object id)
        {
            // Runs one count query per call, so a page of rows costs one query for each row.
            return APP.getInt("select count(*) from lb_reply where body=" + id.ToString() + "").ToString();
        }

        public void PageButtonClick(object sender, EventArgs e)
        {
            string arg = ((LinkButton)sender).CommandArgument;
            switch (arg)
            {
                case "next":
                    if (LbNews_Article.CurrentPageIndex < (LbNews_Article.PageCount - 1)) LbNews_Article.CurrentPageIndex += 1;
                    break;
                case "prev":
                    if (LbNews_Article.CurrentPageIndex > 0) LbNews_Article.CurrentPageIndex -= 1;
                    break;

                case "last":
                    LbNews_Article.CurrentPageIndex = (LbNews_Article.PageCount - 1);
                    break;

                case "first":
                    LbNews_Article.CurrentPageIndex = 0;
                    break;
            }
            // Takes the 1-based page number after the move (index 0 with next gives def 2) and
            // reselects it once the list is rebuilt.
            int def = LbNews_Article.CurrentPageIndex + 1;
            LbNews("def");
            JpData(def);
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
			this.LbNews_Article.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.LbNews_Article_PageIndexChanged);
			Lb_jp.SelectedIndexChanged +=new EventHandler(Lb_jp_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void LbNews_Article_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's pager supplies the new index, which is applied before LbNews rebinds.
			LbNews_Article.CurrentPageIndex = e.NewPageIndex;
			LbNews("def");
		}

		private void Lb_jp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The drop-down text is the 1-based page number, so choosing 2 gives index 1.
			LbNews_Article.CurrentPageIndex = int.Parse(Lb_jp.SelectedItem.Text.Trim()) - 1;
			LbNews("def");
		}
    }
}
