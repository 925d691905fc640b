<%@ Page language="c#" Codebehind="ftb_insertgg.aspx.cs" AutoEventWireup="false" Inherits="galrera.ftb_inserttable" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>插入表格</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
		<script language="javascript">
		//按行数、列数生成表格, 交回打开本对话框的窗口
		function insertTable()
		{
			var rows=parseInt(document.getElementById("rows").value);
			var cols=parseInt(document.getElementById("cols").value);
			if(isNaN(rows) || isNaN(cols) || rows<1 || cols<1)
			{
				alert("请输入行数和列数");
				return;
			}
			var html="<table border='1' cellspacing='0' cellpadding='2' width='100%'>";
			for(var i=0;i<rows;i++)
			{
				html+="<tr>";
				for(var j=0;j<cols;j++)
					html+="<td>&nbsp;</td>";
				html+="</tr>";
			}
			html+="</table>";
			window.returnValue=html;
			window.close();
		}
		</script>
	</HEAD>
	<body>
		<TABLE cellSpacing="0" cellPadding="4" align="center" border="0">
			<TR>
				<TD>行数：<INPUT id="rows" type="text" size="4" value="2"></TD>
			</TR>
			<TR>
				<TD>列数：<INPUT id="cols" type="text" size="4" value="2"></TD>
			</TR>
			<TR>
				<TD><INPUT type="button" value="确定" onclick="insertTable()">&nbsp;<INPUT type="button" value="取消" onclick="window.close()"></TD>
			</TR>
		</TABLE>
	</body>
</HTML>
