<%@ Page language="c#" Codebehind="guest.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.guest" %>
<%@ Register TagPrefix="uc1" TagName="top2" Src="top2.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>留言本</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:top2 id="top21" runat="server"></uc1:top2>
			<asp:DataGrid id="LbNews_Article" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" Width="778" HorizontalAlign="Center">
				<PagerStyle Visible="False"></PagerStyle>
				<Columns>
					<asp:TemplateColumn HeaderText="标题">
						<ItemTemplate><%# LbNews_Edit(DataBinder.Eval(Container.DataItem,"title"),DataBinder.Eval(Container.DataItem,"id")) %></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="name" HeaderText="留言人"></asp:BoundColumn>
					<asp:BoundColumn DataField="addtime" HeaderText="时间"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="回复">
						<ItemTemplate><%# ReplyCount(DataBinder.Eval(Container.DataItem,"id")) %></ItemTemplate>
					</asp:TemplateColumn>
				</Columns>
			</asp:DataGrid>
			<TABLE cellSpacing="0" cellPadding="2" width="778" align="center" border="0">
				<TR>
					<TD align="center">
						<asp:LinkButton id="PagerLinkOne" runat="server" CommandArgument="first" OnClick="PageButtonClick">首页</asp:LinkButton>
						<asp:LinkButton id="PagerLinkTwo" runat="server" CommandArgument="prev" OnClick="PageButtonClick">上一页</asp:LinkButton>
						<asp:LinkButton id="PagerLinkThree" runat="server" CommandArgument="next" OnClick="PageButtonClick">下一页</asp:LinkButton>
						<asp:LinkButton id="PagerLinkFour" runat="server" CommandArgument="last" OnClick="PageButtonClick">尾页</asp:LinkButton>
						<asp:Label id="CurrentPage" runat="server"></asp:Label>
						转到<asp:DropDownList id="Lb_jp" runat="server" AutoPostBack="True"></asp:DropDownList>页
					</TD>
				</TR>
			</TABLE>
		</form>
	</body>
</HTML>
