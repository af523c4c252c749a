<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pay_proj_lists.aspx.cs" Inherits="bid.bid.pay_proj_lists" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>项目付款</title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="txt_projname" runat="server" />
<asp:Button ID="btn_Search" runat="server" Text="查询" OnClick="btn_Search_Click" />
<asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
    <LayoutTemplate><table id="list"><tr><th>id</th><th>projname</th><th>realprice</th><th>bidstatus</th><th>第一次付款</th><th>第二次付款</th><th>第三次付款</th><th>第四次付款</th><th>第五次付款</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
    <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# GetPrice(Eval("realprice")) %></td><td><%# BidStatus.GetStatus(Eval("bidstatus")) %></td><td><%# Eval("第一次付款") %></td><td><%# Eval("第二次付款") %></td><td><%# Eval("第三次付款") %></td><td><%# Eval("第四次付款") %></td><td><%# Eval("第五次付款") %></td></tr></ItemTemplate>
</asp:ListView>
<asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</form>
</body>
</html>
