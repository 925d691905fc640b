<%@ Page language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.index" %>
<%@ Register TagPrefix="uc1" TagName="top" Src="top.ascx" %>
<%@ Register TagPrefix="uc1" TagName="user" Src="user.ascx" %>
<%@ Register TagPrefix="uc1" TagName="lbvote" Src="lbvote.ascx" %>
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
			<uc1:top id="top1" runat="server"></uc1:top>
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
						</TABLE>
						<uc1:lbvote id="lbvote2" runat="server"></uc1:lbvote>
						<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
							<TR><TD>最新留言</TD></TR>
							<TR><TD><% list_guest(); %></TD></TR>
						</TABLE>
					</TD>
					<TD vAlign="top">
						<marquee scrollamount="3"><% list_board(); %></marquee>
						<TABLE cellSpacing="0" cellPadding="2" border="0">
							<% list_picNews(); %>
						</TABLE>
						<% list_index(); %>
					</TD>
					<TD vAlign="top" width="200">
						<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
							<TR><TD>最新新闻</TD></TR>
							<TR><TD><% list_news(); %></TD></TR>
							<TR><TD>热点新闻</TD></TR>
							<TR><TD><% list_hot(); %></TD></TR>
							<TR><TD>编辑推荐</TD></TR>
							<TR><TD><% list_commend(); %></TD></TR>
						</TABLE>
					</TD>
				</TR>
			</TABLE>
			<TABLE cellSpacing="0" cellPadding="2" width="778" align="center" border="0">
				<TR><TD colSpan="5">友情链接</TD></TR>
				<% list_link(); %>
			</TABLE>
			<uc1:lbnews id="lbnews1" runat="server"></uc1:lbnews>
		</form>
		<%=Lb_scriptCode%>
	</body>
</HTML>
