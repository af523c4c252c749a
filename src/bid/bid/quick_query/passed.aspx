<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="passed.aspx.cs" Inherits="bid.bid.quick_query.passed" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>待定结果</title></head>
<body>
<form id="form1" runat="server">
<h3>近7天开标待定</h3>
<asp:ListView ID="lv_lists" runat="server">
    <LayoutTemplate><table id="list"><tr><th>id</th><th>projtypes</th><th>projname</th><th>bidbzjmoney</th><th>days</th><th>maxmoney</th><th>projmgrname</th><th></th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
    <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("projtypes") %></td><td><%# Eval("projname") %></td><td><%# Eval("bidbzjmoney") %></td><td><%# Eval("days") %></td><td><%# Eval("maxmoney") %></td><td><%# Eval("projmgrname") %></td><td><a href="update_bid.aspx?id=<%# Eval("id") %>&isbid=1">中标</a> <a href="update_bid.aspx?id=<%# Eval("id") %>&isbid=-1">未中标</a></td></tr></ItemTemplate>
</asp:ListView>
</form>
</body>
</html>
