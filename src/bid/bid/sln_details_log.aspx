<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_log.aspx.cs" Inherits="bid.bid.sln_details_log" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>日志</title></head>
<body>
<form id="form1" runat="server">
<p><a href="Add_Log.aspx?pid=<%= pid %>">添加日志</a></p>
<table>
<asp:Repeater ID="rpt_log" runat="server"><ItemTemplate><tr><td><%# Eval("date") %></td><td><%# Eval("result") %></td><td><%# Eval("note") %></td><td><%# Eval("username") %></td><td><a href="#" onclick="removelog(<%# Eval("id") %>); return false;">删除</a></td></tr></ItemTemplate></asp:Repeater>
</table>
<script>function removelog(id) { var x = new XMLHttpRequest(); x.open("GET", "sln_details_log.aspx?t=removelog&id=" + id); x.onload = function () { location.href = location.href; }; x.send(); }</script>
</form>
</body>
</html>
