<%@ Control Language="c#" AutoEventWireup="false" Codebehind="user.ascx.cs" Inherits="Lb_news.LoginControl" %>
<script language="javascript">
function checkLoginEmpty()
{
	if(document.getElementById("<%=username.ClientID%>").value=="" || document.getElementById("<%=password.ClientID%>").value=="")
	{
		alert("请输入用户名和密码");
		return false;
	}
	return true;
}
</script>
<TABLE cellSpacing="0" cellPadding="2" width="100%" border="0">
	<TR>
		<TD>用户登录</TD>
	</TR>
<% if(LbUserName==null){ %>
	<TR>
		<TD>用户名：<INPUT id="username" type="text" size="12" runat="server"></TD>
	</TR>
	<TR>
		<TD>密　码：<INPUT id="password" type="password" size="12" runat="server"></TD>
	</TR>
	<TR>
		<TD>保　存：<asp:DropDownList id="LoginTime" runat="server">
				<asp:ListItem Value="1">不保存</asp:ListItem>
				<asp:ListItem Value="2">永久保存</asp:ListItem>
			</asp:DropDownList></TD>
	</TR>
	<TR>
		<TD><INPUT id="Submit1" type="submit" value="登录" runat="server">&nbsp;<a href="reg.aspx">注册</a></TD>
	</TR>
<% } else { %>
	<TR>
		<TD>欢迎您：<%=LbUserName%><br>权限：<%=LbUserGrade%></TD>
	</TR>
	<TR>
		<TD><a href="main.aspx">管理中心</a>&nbsp;<INPUT id="Submit2" type="submit" value="退出" runat="server"></TD>
	</TR>
<% } %>
</TABLE>
