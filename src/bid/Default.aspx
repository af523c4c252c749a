<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="bid.Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标管理</title></head>
<body>
    <form id="form1" runat="server">
        <p><a href="bid/Default.aspx">进入投标管理</a></p>
    </form>
</body>
</html>
