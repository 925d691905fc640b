/*
 * A header user control that exposes the logo, banner and stylesheet for its markup and offers a
 * skin picker. First load binds the drop-down to Lb_Skins names and css values and puts a prompt
 * item on top. Every load then calls Lb_setup for the logo and banner, and afterwards picks the
 * stylesheet from the Next_css cookie or, without that cookie, from the default skin. A new
 * selection stores a never-expiring cookie and redirects to index.aspx.
 */
namespace Lb_news{
	using System;
	using System.Data;
	using System.Data.OleDb ;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	public class HeaderAltControl : System.Web.UI.UserControl{
		protected System.Web.UI.WebControls.Label CssTest;
		protected System.Web.UI.WebControls.DropDownList ddl_css;
		protected System.Data.OleDb.OleDbDataReader FirstReader;
		public string Style_css;
		public string Lb_logo;
		public string Lb_banner;
		protected System.Data.OleDb.OleDbDataReader Reader;

		
		protected System.Data.DataTable SkinTable;
		protected System.Data.DataTable SecondTable;
		
		private void Page_Load(object sender, System.EventArgs e){
			if(!Page.IsPostBack){
				Listddl_css();
			}

			Lb_setup();
			
			// This check runs on every request, postbacks included, so Style_css is always set
			// before the markup renders.
			if(Request.Cookies["Next_css"]==null)
				Def_css();
			else{
				HttpCookie mycookie=Request.Cookies["Next_css"];
				// A Next_css cookie lacking css2 makes ToString throw.
				Style_css=mycookie.Values["css2"].ToString();
			}
			}

		private void Lb_setup(){
			Reader = news.DAL.DataAccess.dataReader("select * from Lb_Setup");
			if (Reader.Read()){
				// Ordinals 3 and 4 of Lb_Setup hold the logo and banner.
				Lb_logo=Reader.GetString(3);
				Lb_banner=Reader.GetString(4);
			}
			Reader.Close();
		}
		private void Listddl_css(){
			SkinTable=news.DAL.DataAccess.dataTable("select * from Lb_Skins");
			this.ddl_css.DataSource= SkinTable;
			ddl_css.DataTextField="S_Name";
			ddl_css.DataValueField="S_Css";
			this.ddl_css.DataBind();
			// The prompt is added after DataBind so binding does not clear it; its Value equals
			// its text.
			ListItem node=new ListItem("请自选风格");
			ddl_css.Items.Insert(0,node);
		
				
		}
		/// <summary>
		/// Called from markup. Emits up to ten class links ordered by c_id directly into the
		/// response.
		/// </summary>
		public void ViewClass(){
			Reader = news.DAL.DataAccess.dataReader("select top 10 * from Lb_Class order by c_id");
			while(Reader.Read()){
				Response.Write("<a href=class.aspx?classid="+Reader.GetInt32(0)+" style='#FFFFFF'><font bold=true>"+Reader.GetString(1)+"</font></a>&nbsp;&nbsp;&nbsp;");
			}
			Reader.Close();		
		}
		private void Def_css(){
			// If no skin has S_Isdef=1, Style_css remains null.
			Reader = news.DAL.DataAccess.dataReader("select * from Lb_Skins where S_Isdef=1");
			if (Reader.Read())
				Style_css=Reader.GetString(3);
			Reader.Close();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e){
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
		private void InitializeComponent(){    
			this.Load += new System.EventHandler(this.Page_Load);
			this.ddl_css.SelectedIndexChanged += new System.EventHandler(this.ddl_css_SelectedIndexChanged_2);
		}
		#endregion

		private void ddl_css_SelectedIndexChanged_2(object sender, System.EventArgs e)
		{
			HttpCookie mycookie=new HttpCookie("Next_css");
			mycookie.Values.Add("css2",ddl_css.SelectedItem.Value);
			Response.AppendCookie(mycookie);
			mycookie.Expires =System.DateTime.MaxValue;
			HttpCookie myCook=Response.Cookies["Next_css"];
			Style_css=myCook.Values["css2"];
			// Redirect stops this response; the stored cookie applies the skin on the next load.
			Response.Redirect("index.aspx");
		}
	}
}
