<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_status.aspx.cs" Inherits="bid.bid.sln_details_status" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>状态</title></head>
<body>
<form id="form1" runat="server">
<h3>状态</h3>
</form>
</body>
</html>
