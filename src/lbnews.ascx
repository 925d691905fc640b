<%@ Control Language="c#" AutoEventWireup="false" Codebehind="lbnews.ascx.cs" Inherits="Lb_news.CopyrightFooter" %>
<TABLE cellSpacing="0" cellPadding="0" width="778" align="center" border="0">
	<TR>
		<TD align="center"><asp:Label id="Label1" runat="server"></asp:Label></TD>
	</TR>
</TABLE>
