<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="bid_lists.aspx.cs" Inherits="bid.bid.bid_lists" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>ID：<asp:TextBox ID="txt_id" runat="server" /> 关键字：<asp:TextBox ID="txt_key" runat="server" />
        <asp:DropDownList ID="ddl_projtype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_projtype_SelectedIndexChanged"><asp:ListItem Value="">投标状态</asp:ListItem><asp:ListItem>已中标</asp:ListItem><asp:ListItem>未中标</asp:ListItem><asp:ListItem>开标中</asp:ListItem><asp:ListItem>项目取消</asp:ListItem></asp:DropDownList>
        <asp:Button ID="lb_search" runat="server" Text="查询" OnClick="lb_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate><table id="list"><tr><th>ID</th><th>状态</th><th>城市</th><th>项目编号</th><th>项目名称</th><th>预算</th><th>保证金</th><th>工期</th><th>公里</th><th>类型</th><th>阶段</th><th>开标地点</th><th>招标单位</th><th>开标日期</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# BidStatus.GetStatus(Eval("bidstatus")) %></td><td><%# Eval("city") %></td><td><%# Eval("projcode") %></td><td><a href="bid_detail.aspx?id=<%# Eval("id") %>"><%# Eval("projname") %></a></td><td><%# Eval("budget") %></td><td><%# Eval("bzjmoney") %></td><td><%# Eval("days") %></td><td><%# Eval("km") %></td><td><%# Eval("projtypes") %></td><td><%# Eval("stepname") %></td><td><%# Eval("bidplace") %></td><td><%# Eval("bidcompany") %></td><td><%# Eval("biddate", "{0:yyyy-MM-dd}") %></td></tr></ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</asp:Content>
