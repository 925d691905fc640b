/*
 * Shows one news category, chosen by the classid query value. On first load it reads the category
 * name, fills a category drop-down for search, binds that category's checked news to a paged grid
 * and builds a page-number jump list from the grid's page count. Paging handlers set the grid's
 * CurrentPageIndex first and then rebind through ClassData, because the bind uses that index;
 * PageButtonClick also rebuilds the jump list. Public methods write sidebar HTML straight into the
 * response, each opening and closing the shared CurrentReader before the next one runs.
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
    using news.DAL;
    using news.app;

    public class _class : System.Web.UI.Page
    {
        protected string Lb_title;
        /// <summary>
        /// Filled from the UserInfo cookie on every request, postbacks included. It stays null when
        /// no cookie arrived.
        /// </summary>
        protected string LbUserName;
        protected string Lb_classname;
        protected string LbUserGrade;
        protected string ClassId;
        protected System.Web.UI.WebControls.DataGrid ClassDataGrid;
        protected System.Web.UI.WebControls.LinkButton btnFirst;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.LinkButton Linkbutton3;
        protected System.Web.UI.WebControls.LinkButton Linkbutton4;
        protected System.Web.UI.WebControls.Label CurrentIndex1;
        protected System.Web.UI.WebControls.Label PageCount1;
        protected System.Web.UI.WebControls.Label CurrentPage;
        protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
        protected System.Web.UI.WebControls.DropDownList LoginTime;
        protected System.Web.UI.HtmlControls.HtmlInputText username;
        protected System.Web.UI.HtmlControls.HtmlInputText password;
        protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
        protected System.Web.UI.WebControls.DropDownList ddl_className;
        protected System.Web.UI.WebControls.TextBox keyWord;
        protected System.Web.UI.WebControls.Button Submit;
        protected System.Web.UI.WebControls.DropDownList Lb_jp;
        protected System.Web.UI.WebControls.LinkButton PagerLinkOne;
        protected System.Web.UI.WebControls.LinkButton PagerLinkTwo;
        protected System.Web.UI.WebControls.LinkButton PagerLinkThree;
        protected System.Web.UI.WebControls.LinkButton PagerLinkFour;
        protected OleDbDataReader NewsReader;
        protected OleDbDataReader CurrentReader;
        protected DataTable NewsTable, SecondTable;
        protected System.Web.UI.WebControls.Label News_Error;
        protected System.Data.DataSet ResultSet;
		/// <summary>
		/// Counts the cells leftViewClass writes, to decide where table rows break. It is never
		/// reset, so a second call in one request carries on from the old count.
		/// </summary>
		protected int ItemCount = 0;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!(Request.Cookies["UserInfo"] == null))
            {
                HttpCookie r = Request.Cookies["UserInfo"];
                // ToString on a missing username or grade value throws NullReferenceException, so
                // a UserInfo cookie must carry both keys.
                LbUserName = r.Values["username"].ToString();
                LbUserGrade = r.Values["grade"].ToString();
            }
            if (!(this.Page.IsPostBack))
            {
                // Runs the client-side checkSearchEmpty before the search postback; a false return
                // from it cancels the click.
                Submit.Attributes.Add("OnClick", "return checkSearchEmpty();");
                // Order matters for the jump list: JpData reads ClassDataGrid.PageCount, which is
                // set only after ClassData has bound the grid.
                Lb_def();
                Listddl_className();
                ClassData();
                ClassName();
                JpData(-1);
            }
        }

        private void Lb_def()
        {
            // int.Parse throws when classid is missing or not a number, so the whole first load
            // fails for such a request.
            CurrentReader = DataAccess.dataReader("select * from lb_class where c_id = " + int.Parse(Request["classid"]) + "");
            // Only the first matching row is read; with no match, Lb_title stays null.
            if (CurrentReader.Read()) this.Lb_title = CurrentReader["c_name"].ToString();
            CurrentReader.Close();
        }

        private void JpData(int def)
        {
            ArrayList JpArray = new ArrayList();
            // Lists page numbers from 1 to PageCount as items; with 3 pages the drop-down gets 1,
            // 2 and 3.
            for (int i = 1; i < ClassDataGrid.PageCount + 1; i++)
            {
                JpArray.Add(i);
            }
            Lb_jp.DataSource = JpArray;
            Lb_jp.DataBind();
            // -1 keeps the default selection. Any other def must be one of the listed numbers,
            // because FindByValue returns null for a missing value and setting Selected would then
            // throw.
            if (def != -1) Lb_jp.Items.FindByValue(def.ToString()).Selected = true;
        }

        public string Format(object s)
        {
            // ParseTags runs on the text first, and Format runs on its result.
            return APP.Format(APP.ParseTags(s.ToString()));
        }

        public string Format2(object s)
        {
            // Builds a relative link such as show.aspx?nid=42 from the id.
            return "show.aspx?nid=" + s.ToString();
        }

        private void Listddl_className()
        {
            NewsTable = DataAccess.dataTable("select * from Lb_Class");
            ddl_className.DataSource = NewsTable;
            ddl_className.DataTextField = "C_Name";
            ddl_className.DataValueField = "C_Id";
            ddl_className.DataBind();
            // The leading all-categories item has an empty value, so Submit_Click sends classid
            // with nothing after it when no category is picked.
            System.Web.UI.WebControls.ListItem li = new ListItem("全部", "");
            ddl_className.Items.Insert(0, li);
        }

        private void ClassData()
        {
            // Takes only rows with n_check=1 in this category, newest first. The grid pages this
            // table itself and shows the page at CurrentPageIndex.
            NewsTable = DataAccess.dataTable("select * from Lb_News where n_check=1 and  n_cid=" + int.Parse(Request["classid"]) + " order by n_date desc ");
            ClassDataGrid.DataSource = NewsTable;
            ClassDataGrid.DataBind();
            // The index is 0-based, hence the +1: with CurrentPageIndex 1 and 3 pages, the label
            // reads 第2页/共3页.
            CurrentPage.Text = "第" + (ClassDataGrid.CurrentPageIndex + 1) + "页";
            CurrentPage.Text = CurrentPage.Text + "/共" + ClassDataGrid.PageCount + "页";
        }

        private void ClassName()
        {
            int id = int.Parse(Request["classid"]);
            CurrentReader = DataAccess.dataReader("select * from Lb_Class where c_id=" + id + "");
            // GetString(1) takes the second column of Lb_Class and throws if that value is null or
            // not a string.
            if (CurrentReader.Read()) Lb_classname = CurrentReader.GetString(1);
            CurrentReader.Close();
        }

        public void leftViewClass()
        {
            CurrentReader = DataAccess.dataReader("select * from Lb_Class");
            // Opens the first row; the loop below writes cells two per row.
            Response.Write("<tr>");
            while (CurrentReader.Read())
            {
                Response.Write("<TD><IMG height=11 src='pic/index_left1.gif' width=11 border=0><a href=class.aspx?classid=" + CurrentReader.GetInt32(0) + ">" + CurrentReader.GetString(1) + "</a></TD>");
                ItemCount++;
                // After every second cell the row is closed and a new one opened. With three
                // classes the output is <tr>A B</tr><tr>C</tr>; with two it ends in an empty
                // <tr></tr>.
                if (ItemCount % 2 == 0) Response.Write("</tr><tr>");
            }
            Response.Write("</tr>");
            CurrentReader.Close();
        }

        public void list_hot()
        {
            // Takes up to 8 checked articles with more than 100 hits, most-hit first, and uses
            // column 5 of Lb_news as the link text.
            CurrentReader = DataAccess.dataReader("select top 8 * from Lb_news where n_check=1 and n_hit>100 order by n_hit desc");
            while (CurrentReader.Read()) Response.Write("·<a href=show.aspx?nid=" + CurrentReader["n_id"].ToString() + " target='_blank'>" + CurrentReader.GetString(5) + "</a><br>");
            CurrentReader.Close();
        }

        public void list_commend()
        {
            // Takes up to 8 checked articles flagged n_commend=1, newest first, written in the
            // same link form as list_hot.
            CurrentReader = DataAccess.dataReader("select top 8 * from Lb_news where n_check=1 and n_commend=1 order by n_date desc");
            while (CurrentReader.Read()) Response.Write("·<a href=show.aspx?nid=" + CurrentReader["n_id"].ToString() + " target='_blank'>" + CurrentReader.GetString(5) + "</a><br>");
            CurrentReader.Close();
        }

        public void list_link()
        {
            // Column 1 becomes the image source and column 2 its alt text, at a fixed 88 by 33
            // size.
            CurrentReader = DataAccess.dataReader("select * from Lb_Links");
            while (CurrentReader.Read()) Response.Write("<img width='88' height='33' src='" + CurrentReader.GetString(1) + "' alt='" + CurrentReader.GetString(2) + "'></img>");
            CurrentReader.Close();
        }

        public void list_news()
        {
            // Takes up to 8 checked articles from any category, newest first.
            CurrentReader = DataAccess.dataReader("select top 8 * from Lb_news where n_check=1 order by n_date desc");
            while (CurrentReader.Read()) Response.Write("·<a href=show.aspx?nid=" + CurrentReader["n_id"].ToString() + " target='_blank'>" + CurrentReader.GetString(5) + "</a><br>");
            CurrentReader.Close();
        }

        public string Link(object s)
        {
            // Each call runs one more query for the title, so a grid column that uses Link costs
            // one query per row.
            return "<a href=show.aspx?nid=" + s.ToString() + " target=_blank>" + APP.getString("select n_title from Lb_News where n_id=" + s.ToString() + "") + "</a>";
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
			Submit.Click += new EventHandler(Submit_Click);
			Lb_jp.SelectedIndexChanged +=new EventHandler(Lb_jp_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        private void ClassDataGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            ClassDataGrid.CurrentPageIndex = e.NewPageIndex;
            ClassDataGrid.DataBind();
        }

        public void PageButtonClick(object sender, EventArgs e)
        {
            // CommandArgument picks the move. Any value other than the four below leaves the index
            // unchanged but still rebinds.
            string arg = ((LinkButton)sender).CommandArgument;
            switch (arg)
            {
                case "next":
                    // Moves forward only while below the last index; on page 3 of 3 (index 2),
                    // next does nothing.
                    if (ClassDataGrid.CurrentPageIndex < (ClassDataGrid.PageCount - 1)) ClassDataGrid.CurrentPageIndex += 1;
                    break;
                case "prev":
                    if (ClassDataGrid.CurrentPageIndex > 0) ClassDataGrid.CurrentPageIndex -= 1;
                    break;

                case "last":
                    ClassDataGrid.CurrentPageIndex = (ClassDataGrid.PageCount - 1);
                    break;

                case "first":
                    ClassDataGrid.CurrentPageIndex = 0;
                    break;
            }
            // def is 1-based and taken before rebinding: going from index 1 to 2 gives def 3,
            // which JpData then selects in the rebuilt list.
            int def = ClassDataGrid.CurrentPageIndex + 1;
            ClassData();
            JpData(def);
        }

        private void Submit2_ServerClick(object sender, System.EventArgs e)
        {
            if (Request.Cookies["UserInfo"] == null)
                Response.Redirect("index.aspx");
            else
            {
                HttpCookie user = Request.Cookies["UserInfo"];
                // The request's own copy is sent back with an expiry in the past, which makes the
                // browser discard the cookie.
                user.Expires = DateTime.Now.AddDays(-10);
                Response.Cookies.Add(user);
                Response.Redirect("index.aspx");
            }
        }
        private void Submit_Click(object sender, System.EventArgs e)
        {
            string key = keyWord.Text.Trim();
            ClassId = ddl_className.SelectedItem.Value.Trim();
            // The keyword is URL-encoded so spaces and non-ASCII text survive in the query string;
            // the class id comes from the drop-down value and is not encoded.
            Response.Redirect("search.aspx?classid=" + ClassId + "&key=" + HttpUtility.UrlEncode(key) + "");
        }

        private void Lb_jp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Items hold 1-based page numbers, so choosing 3 sets index 2 before the grid is
            // rebound. The jump list is not rebuilt here.
            ClassDataGrid.CurrentPageIndex = int.Parse(Lb_jp.SelectedItem.Text.Trim()) - 1;
            ClassData();
        }

    }
}
