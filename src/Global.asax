<%@ Application Codebehind="Global.asax.cs" Inherits="Lb_news.Global" %>
