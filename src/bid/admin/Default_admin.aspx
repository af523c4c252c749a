<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default_admin.aspx.cs" Inherits="bid.admin.Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统管理</title></head>
<body>
    <p><a href="../bid/Bid_Para.aspx">参数设置</a></p>
</body>
</html>
