<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pay_lists.aspx.cs" Inherits="bid.bid.pay_lists" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>付款列表</title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="txt_key" runat="server" />
<asp:DropDownList ID="ddl_paypurpose" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_projtype_SelectedIndexChanged">
    <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>预付款</asp:ListItem><asp:ListItem>进度款</asp:ListItem><asp:ListItem>结算款</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="lb_search" runat="server" Text="查询" OnClick="lb_search_Click" />
<button type="button" onclick="del()">删除</button>
<asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
    <LayoutTemplate><table id="list"><tr><th></th><th>id</th><th>pid</th><th>projname</th><th>invoicemoney</th><th>realmoney</th><th>paydate</th><th>paypurpose</th><th>per3</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
    <ItemTemplate><tr><td><input type="checkbox" name="ids" value="<%# Eval("id") %>" /></td><td><a href="pay_detail.aspx?id=<%# Eval("id") %>"><%# Eval("id") %></a></td><td><%# Eval("pid") %></td><td><%# Eval("projname") %></td><td><%# Eval("invoicemoney") %></td><td><%# Eval("realmoney") %></td><td><%# Eval("paydate") %></td><td><%# Eval("paypurpose") %></td><td><%# Eval("per3") %></td></tr></ItemTemplate>
</asp:ListView>
<asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
<script>function del() { var ids = [].map.call(document.querySelectorAll("input[name=ids]:checked"), function (c) { return c.value; }).join(","); var x = new XMLHttpRequest(); x.open("POST", "pay_lists.aspx?t=del&ids=" + ids); x.onload = function () { location.href = location.href; }; x.send(); }</script>
</form>
</body>
</html>
