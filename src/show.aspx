<%@ Page language="c#" Codebehind="show.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.NewsDetailPage" %>
<%@ Register TagPrefix="uc1" TagName="top2" Src="top2.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title><%=title%>-<%=Lb_title%></title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:top2 id="top21" runat="server"></uc1:top2>
			<TABLE cellSpacing="0" cellPadding="4" width="778" align="center" border="0">
				<TR>
					<TD>当前位置：<a href="<%=Lb_ClassId%>"><%=Lb_Class%></a></TD>
				</TR>
				<TR>
					<TD align="center"><b><%=title%></b></TD>
				</TR>
				<TR>
					<TD align="center">作者：<%=writer%>　发布时间：<%=PublishDate%>　点击：<script language="javascript" src="hit.aspx?id=<%=ArticleId%>"></script></TD>
				</TR>
				<TR>
					<TD><%=content%></TD>
				</TR>
				<TR>
					<TD align="center"><asp:Label id="Label1" runat="server"></asp:Label></TD>
				</TR>
			</TABLE>
		</form>
	</body>
</HTML>
