<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="unbid_lists.aspx.cs" Inherits="bid.bid.unbid_lists" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>未中标项目</title></head>
<body>
<form id="form1" runat="server">
<p>未中标总数 <asp:Label ID="lbl_total" runat="server" />，今年投标 <asp:Label ID="lbl_thisyeartotal" runat="server" />，今年未中标 <asp:Label ID="lbl_thisyearunbid" runat="server" /></p>
<asp:TextBox ID="txt_projname" runat="server" /> <asp:TextBox ID="txt_unbidcompany" runat="server" /> <asp:TextBox ID="txt_unbidreason" runat="server" />
<asp:Button ID="lb_search" runat="server" Text="查询" OnClick="lb_search_Click" />
<asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
    <LayoutTemplate><table id="list"><tr><th>id</th><th>bidstatus</th><th>city</th><th>projcode</th><th>projname</th><th>budget</th><th>days</th><th>projtypes</th><th>stepname</th><th>unbidcompany</th><th>unbidreason</th><th>biddate</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
    <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("bidstatus") %></td><td><%# Eval("city") %></td><td><%# Eval("projcode") %></td><td><%# Eval("projname") %></td><td><%# Eval("budget") %></td><td><%# Eval("days") %></td><td><%# Eval("projtypes") %></td><td><%# Eval("stepname") %></td><td><%# Eval("unbidcompany") %></td><td><%# Eval("unbidreason") %></td><td><%# Eval("biddate") %></td></tr></ItemTemplate>
</asp:ListView>
<asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</form>
</body>
</html>
