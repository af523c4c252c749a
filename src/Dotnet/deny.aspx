<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="deny.aspx.cs" Inherits="Vote.deny" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>没有权限</title></head>
<body>
    <form id="form1" runat="server">
        <h3>对不起，您没有权限访问该页面。</h3>
        <p><a href="login.aspx">请用管理员帐号登录</a></p>
    </form>
</body>
</html>
