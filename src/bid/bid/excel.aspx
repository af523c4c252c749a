<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="excel.aspx.cs" Inherits="bid.bid.excel" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>在线编辑</title></head>
<body>
<form id="form1" runat="server">
<h3>在线编辑</h3>
<a id="file"></a>
<script>var u = new URLSearchParams(location.search).get("url") || ""; var a = document.getElementById("file"); a.href = u; a.textContent = u;</script>
</form>
</body>
</html>
