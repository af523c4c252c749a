<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_file.aspx.cs" Inherits="bid.bid.sln_details_file" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>文件</title></head>
<body>
<form id="form1" runat="server">
<table>
<asp:Repeater ID="rpt_files" runat="server"><ItemTemplate><tr><td><a href="<%# Eval("murl") %>"><%# Eval("filename") %></a></td><td><%# Eval("username") %></td><td><%# Eval("createdate") %></td><td><%# Eval("note") %></td></tr></ItemTemplate></asp:Repeater>
</table>
</form>
</body>
</html>
