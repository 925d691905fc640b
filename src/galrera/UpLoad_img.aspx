<%@ Page language="c#" Codebehind="UpLoad_img.aspx.cs" AutoEventWireup="false" Inherits="galrera.UpLoad_img" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>上传图片</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
			<INPUT id="src" type="file" runat="server">
			<asp:Button id="btnUpload" runat="server" Text="上传"></asp:Button>
		</form>
	</body>
</HTML>
