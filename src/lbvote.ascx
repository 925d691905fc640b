<%@ Control Language="c#" AutoEventWireup="false" Codebehind="lbvote.ascx.cs" Inherits="Lb_news.lbvote" %>
<script language="javascript">
function dovote()
{
	window.open("voteview.aspx","","width=600,height=300");
	return false;
}
</script>
<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
	<TR>
		<TD>网站调查</TD>
	</TR>
	<TR>
		<TD><%=LbVotetitle%></TD>
	</TR>
	<TR>
		<TD><asp:PlaceHolder id="PlaceHolder1" runat="server"></asp:PlaceHolder><asp:Label id="VoteError" runat="server"></asp:Label></TD>
	</TR>
	<TR>
		<TD><INPUT id="AddVote1" type="submit" value="投票" runat="server">&nbsp;<INPUT id="Result1" type="button" value="查看" runat="server"></TD>
	</TR>
</TABLE>
