<%@ Page language="c#" Codebehind="main.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.AdminDashboard" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>管理中心</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<TABLE cellSpacing="0" cellPadding="4" width="600" align="center" border="1">
			<TR>
				<TD>当前用户：<%=LbUserName%>　权限：<%=LbUserGrade%>　您发表的文章：<%=UserNews%>篇</TD>
			</TR>
			<TR>
				<TD>新闻总数：<%=NewsCount%>　图片新闻：<%=NewsPicCount%>　未审核新闻：<%=NewsCheckCount%></TD>
			</TR>
			<TR>
				<TD>编辑员：<%=InputUserCount%>　审核员：<%=CheckUserCount%>　管理员：<%=AdminUserCount%></TD>
			</TR>
		</TABLE>
	</body>
</HTML>
