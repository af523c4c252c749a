<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_progress.aspx.cs" Inherits="bid.bid.sln_details_progress" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>进度</title></head>
<body>
<form id="form1" runat="server">
<h3>进度</h3>
</form>
</body>
</html>
