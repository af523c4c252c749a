<%@ Page Language="C#" Inherits="System.Web.UI.Page" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>首页</title></head>
<body>
    <h3>欢迎</h3>
    <p><%= User.Identity.IsAuthenticated ? "已登录" : "" %> <a href="Car/login.aspx">登录</a></p>
</body>
</html>
