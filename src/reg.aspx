<%@ Page language="c#" Codebehind="reg.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.RegisterPage" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title><%=Lb_title%>-用户注册</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<TABLE cellSpacing="0" cellPadding="4" width="500" align="center" border="0">
				<TR>
					<TD colSpan="2" align="center">用户注册</TD>
				</TR>
				<TR>
					<TD>用户名：</TD>
					<TD><asp:TextBox id="userName" runat="server"></asp:TextBox>
						<asp:RequiredFieldValidator id="CheckUserName" runat="server" ControlToValidate="userName" ErrorMessage="请输入用户名" Display="Dynamic"></asp:RequiredFieldValidator>
						<asp:RegularExpressionValidator id="checkUserName2" runat="server" ControlToValidate="userName" ErrorMessage="用户名为2到16位汉字、字母、数字或下划线" ValidationExpression="[\w\u4e00-\u9fa5]{2,16}" Display="Dynamic"></asp:RegularExpressionValidator></TD>
				</TR>
				<TR>
					<TD>密　码：</TD>
					<TD><asp:TextBox id="passWord" runat="server" TextMode="Password"></asp:TextBox>
						<asp:RequiredFieldValidator id="CheckpassWord" runat="server" ControlToValidate="passWord" ErrorMessage="请输入密码" Display="Dynamic"></asp:RequiredFieldValidator>
						<asp:RegularExpressionValidator id="CheckpassWord2" runat="server" ControlToValidate="passWord" ErrorMessage="密码为6到16位" ValidationExpression=".{6,16}" Display="Dynamic"></asp:RegularExpressionValidator></TD>
				</TR>
				<TR>
					<TD>确认密码：</TD>
					<TD><asp:TextBox id="ConfirmPassWord" runat="server" TextMode="Password"></asp:TextBox>
						<asp:CompareValidator id="comparePassWord" runat="server" ControlToValidate="ConfirmPassWord" ControlToCompare="passWord" ErrorMessage="两次输入的密码不一致" Display="Dynamic"></asp:CompareValidator></TD>
				</TR>
				<TR>
					<TD colSpan="2" align="center"><asp:Button id="Submit" runat="server" Text="注册"></asp:Button></TD>
				</TR>
			</TABLE>
		</form>
	</body>
</HTML>
