<%@ Control Language="c#" AutoEventWireup="false" Codebehind="top2.ascx.cs" Inherits="Lb_news.HeaderAltControl" %>
<LINK href="<%=Style_css%>" type="text/css" rel="stylesheet">
<TABLE cellSpacing="0" cellPadding="0" width="778" align="center" border="0">
	<TR>
		<TD width="200"><IMG src="<%=Lb_logo%>" border="0"></TD>
		<TD><IMG src="<%=Lb_banner%>" border="0"></TD>
	</TR>
	<TR>
		<TD colSpan="2"><% ViewClass(); %>
			<asp:DropDownList id="ddl_css" runat="server" AutoPostBack="True"></asp:DropDownList></TD>
	</TR>
</TABLE>
