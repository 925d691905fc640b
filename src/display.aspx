<%@ Page language="c#" Codebehind="display.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.display" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title><%=title%></title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<% show(); %>
			<TABLE cellSpacing="0" cellPadding="2" width="600" align="center" border="0">
				<TR>
					<TD>发表回复：</TD>
				</TR>
				<TR>
					<TD><asp:TextBox id="Textbox3" runat="server" TextMode="MultiLine" Rows="6" Columns="60"></asp:TextBox>
						<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="Textbox3" ErrorMessage="请输入回复内容"></asp:RequiredFieldValidator></TD>
				</TR>
				<TR>
					<TD><INPUT id="Submit1" type="submit" value="回复" runat="server"></TD>
				</TR>
			</TABLE>
		</form>
	</body>
</HTML>
