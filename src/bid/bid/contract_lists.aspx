<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="contract_lists.aspx.cs" Inherits="bid.bid.contract_lists" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>项目名称：<asp:TextBox ID="txt_key" runat="server" /> <asp:Button ID="lb_search" runat="server" Text="查询" OnClick="lb_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目ID</th><th>项目名称</th><th>合同名称</th><th>合同类型</th><th>合同编号</th><th>合同性质</th><th>签订日期</th><th>签订部门</th><th>合同金额</th><th>付款状态</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("pid") %></td><td><%# Eval("projname") %></td><td><a href="contract_detail.aspx?id=<%# Eval("id") %>"><%# Eval("contract_name") %></a></td><td><%# Eval("contract_types") %></td><td><%# Eval("contract_code") %></td><td><%# Eval("contract_prop") %></td><td><%# Eval("sign_date", "{0:yyyy-MM-dd}") %></td><td><%# Eval("sign_dept") %></td><td><%# Eval("contract_money") %></td><td><%# Eval("paystatus") %></td></tr></ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</asp:Content>
