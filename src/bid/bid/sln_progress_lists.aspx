<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_progress_lists.aspx.cs" Inherits="bid.bid.sln_progress_lists" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>执行进度</title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="txt_projname" runat="server" /> <asp:TextBox ID="txt_realmgr" runat="server" />
<asp:Button ID="lb_search" runat="server" Text="查询" OnClick="lb_search_Click" />
<asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
    <LayoutTemplate><table id="list"><tr><th>id</th><th>projname</th><th>realmgr</th><th>realprice</th><th>sstart</th><th>sdays</th><th>send</th><th>progress</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
    <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("realmgr") %></td><td><%# Eval("realprice") %></td><td><%# Eval("sstart") %></td><td><%# Eval("sdays") %></td><td><%# Eval("send") %></td><td class="<%# GetColor(Eval("progress")) %>"><%# Eval("progress") %></td></tr></ItemTemplate>
</asp:ListView>
<asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</form>
</body>
</html>
