<%@ Page language="c#" Codebehind="vote1.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.vote1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>网站调查</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
	</body>
</HTML>
