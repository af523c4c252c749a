<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_gantt.aspx.cs" Inherits="bid.bid.sln_details_gantt" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>甘特图</title></head>
<body>
<form id="form1" runat="server">
<p><a href="sln_details_gantt.aspx?pid=<%= pid %>&year=<%= pre_year %>">&lt;</a> <asp:Literal ID="cyear" runat="server" /> <a href="sln_details_gantt.aspx?pid=<%= pid %>&year=<%= next_year %>">&gt;</a></p>
<div id="gantt"></div>
</form>
</body>
</html>
