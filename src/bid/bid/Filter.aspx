<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Filter.aspx.cs" Inherits="bid.bid.Filter" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>筛选</title></head>
<body>
    <h4>项目类型</h4>
    <ul><asp:Repeater ID="rpt_projtypes" runat="server"><ItemTemplate><li><%# Eval("name") %></li></ItemTemplate></asp:Repeater></ul>
    <h4>区域</h4>
    <ul><asp:Repeater ID="rpt_projarea" runat="server"><ItemTemplate><li><%# Eval("name") %></li></ItemTemplate></asp:Repeater></ul>
</body>
</html>
