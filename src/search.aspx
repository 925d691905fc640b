<%@ Page language="c#" Codebehind="search.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.search" %>
<%@ Register TagPrefix="uc1" TagName="top2" Src="top2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="user" Src="user.ascx" %>
<%@ Register TagPrefix="uc1" TagName="lbnews" Src="lbnews.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title><%=Lb_title%></title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
		<script language="javascript">
		function checkSearchEmpty()
		{
			if(document.getElementById("keyWord").value=="")
			{
				alert("请输入搜索关键字");
				return false;
			}
			return true;
		}
		</script>
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:top2 id="top21" runat="server"></uc1:top2>
			<TABLE cellSpacing="0" cellPadding="4" width="778" align="center" border="0">
				<TR>
					<TD vAlign="top" width="200">
						<uc1:user id="user1" runat="server"></uc1:user>
						<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
							<TR><TD colSpan="2">新闻类别</TD></TR>
							<% leftViewClass(); %>
						</TABLE>
						<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
							<TR><TD>新闻搜索</TD></TR>
							<TR>
								<TD><asp:DropDownList id="ddl_className" runat="server"></asp:DropDownList>
									<asp:TextBox id="keyWord" runat="server" Width="100px"></asp:TextBox>
									<asp:Button id="Submit" runat="server" Text="搜索"></asp:Button></TD>
							</TR>
							<TR><TD>热点新闻</TD></TR>
							<TR><TD><% list_hot(); %></TD></TR>
							<TR><TD>编辑推荐</TD></TR>
							<TR><TD><% list_commend(); %></TD></TR>
						</TABLE>
					</TD>
					<TD vAlign="top">
						<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
							<TR><TD><asp:Label id="seaResult" runat="server">搜索结果</asp:Label></TD></TR>
						</TABLE>
						<asp:DataGrid id="ClassDataGrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" ShowHeader="False" Width="100%" BorderWidth="0">
							<PagerStyle Visible="False"></PagerStyle>
							<Columns>
								<asp:TemplateColumn>
									<ItemTemplate>
										·<%# Link(DataBinder.Eval(Container.DataItem,"n_id")) %><br>
										<%# Format(DataBinder.Eval(Container.DataItem,"n_content")) %>
										<a href='<%# Format2(DataBinder.Eval(Container.DataItem,"n_id")) %>' target="_blank">详细</a>
									</ItemTemplate>
								</asp:TemplateColumn>
								<asp:BoundColumn DataField="n_date" DataFormatString="{0:yyyy-MM-dd}" ItemStyle-Width="80"></asp:BoundColumn>
							</Columns>
						</asp:DataGrid>
						<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
							<TR>
								<TD align="center">
									<asp:LinkButton id="PagerButton1" runat="server" CommandArgument="first" OnClick="PageButtonClick">首页</asp:LinkButton>
									<asp:LinkButton id="PagerButton2" runat="server" CommandArgument="prev" OnClick="PageButtonClick">上一页</asp:LinkButton>
									<asp:LinkButton id="PagerButton3" runat="server" CommandArgument="next" OnClick="PageButtonClick">下一页</asp:LinkButton>
									<asp:LinkButton id="PagerButton4" runat="server" CommandArgument="last" OnClick="PageButtonClick">尾页</asp:LinkButton>
									<asp:Label id="CurrentPage" runat="server"></asp:Label>
									<asp:DropDownList id="PageJumpList" runat="server"></asp:DropDownList>
								</TD>
							</TR>
						</TABLE>
					</TD>
					<TD vAlign="top" width="200">
						<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
							<TR><TD>最新新闻</TD></TR>
							<TR><TD><% list_news(); %></TD></TR>
						</TABLE>
					</TD>
				</TR>
			</TABLE>
			<uc1:lbnews id="lbnews1" runat="server"></uc1:lbnews>
		</form>
	</body>
</HTML>
