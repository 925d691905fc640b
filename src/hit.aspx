<%@ Page language="c#" Codebehind="hit.aspx.cs" AutoEventWireup="false" Inherits="Lb_news.Click" %>
document.write('<%=hits%>');
