<%@ Page language="c#" Codebehind="vote.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.VotePage" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>网站调查</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<TABLE cellSpacing="0" cellPadding="4" width="400" align="center" border="0">
				<TR>
					<TD><%=LbVotetitle%></TD>
				</TR>
				<TR>
					<TD><asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder></TD>
				</TR>
				<TR>
					<TD><asp:Button id="Button1" runat="server" Text="投票"></asp:Button>&nbsp;<asp:Button id="Button2" runat="server" Text="查看"></asp:Button></TD>
				</TR>
			</TABLE>
		</form>
	</body>
</HTML>
