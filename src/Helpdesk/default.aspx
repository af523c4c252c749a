<%@ Page Language="C#" Inherits="System.Web.UI.Page" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>首页</title></head>
<body>
    <h3>欢迎</h3>
    <p><% if (User.Identity.IsAuthenticated) { %><a href="logout.aspx">退出</a><% } else { %><a href="login.aspx">登录</a><% } %></p>
</body>
</html>
