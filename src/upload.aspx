<%@ Page language="c#" Codebehind="upload.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.upFile" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>上传图片</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
			<INPUT id="upFile1" type="file" runat="server">
			<asp:Button id="btnUp" runat="server" Text="上传"></asp:Button>
			<asp:Button id="CancelButton" runat="server" Text="取消" OnClientClick="window.close();return false;"></asp:Button>
		</form>
	</body>
</HTML>
