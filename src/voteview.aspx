<%@ Page language="c#" Codebehind="voteview.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.voteview" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>调查结果</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<% LbVoteView(); %>
	</body>
</HTML>
