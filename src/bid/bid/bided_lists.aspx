<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="bided_lists.aspx.cs" Inherits="bid.bid.bided_lists" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>中标总数 <asp:Label ID="lbl_total" runat="server" />，今年投标 <asp:Label ID="lbl_thisyeartotal" runat="server" />，今年中标 <asp:Label ID="lbl_thisyearbid" runat="server" /></p>
    <p>项目名称：<asp:TextBox ID="txt_projname" runat="server" /> 招标单位：<asp:TextBox ID="txt_bidcompany" runat="server" /> 负责人：<asp:TextBox ID="txt_projmgr" runat="server" />
        <asp:Button ID="lb_search" runat="server" Text="查询" OnClick="lb_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目名称</th><th>负责人</th><th>合同价</th><th>工期</th><th>联系人</th><th>招标单位</th><th>城市</th><th>预算</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("projmgr") %></td><td><%# Eval("realprice") %></td><td><%# Eval("days") %></td><td><%# Eval("pcontactname") %></td><td><%# Eval("bidcompany") %></td><td><%# Eval("city") %></td><td><%# Eval("budget") %></td></tr></ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</asp:Content>
