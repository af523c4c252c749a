<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="baoming.aspx.cs" Inherits="bid.bid.quick_query.baoming" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>近期项目</title></head>
<body>
<form id="form1" runat="server">
<div id="div_baoming" runat="server" visible="false"><h3>15天内报名</h3></div>
<div id="div_bid" runat="server" visible="false"><h3>15天内开标</h3></div>
<asp:ListView ID="lv_lists" runat="server">
    <LayoutTemplate><table id="list"><tr><th>id</th><th>dt</th><th>projname</th><th>bidbzjmoney</th><th>days</th><th>maxmoney</th><th>projmgrname</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
    <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("dt") %></td><td><%# Eval("projname") %></td><td><%# Eval("bidbzjmoney") %></td><td><%# Eval("days") %></td><td><%# Eval("maxmoney") %></td><td><%# Eval("projmgrname") %></td></tr></ItemTemplate>
</asp:ListView>
</form>
</body>
</html>
