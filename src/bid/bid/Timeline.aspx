<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="Timeline.aspx.cs" Inherits="bid.bid.Timeline" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>项目名称：<asp:TextBox ID="txt_projname" runat="server" /> 负责人：<asp:TextBox ID="txt_projmgrname" runat="server" />
        进度：<asp:TextBox ID="txt_per1" runat="server" /> - <asp:TextBox ID="txt_per2" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目名称</th><th>负责人</th><th>开工</th><th>竣工</th><th>工期</th><th>合同工期</th><th>中标金额</th><th>余款</th><th>状态</th><th>进度</th><th>最新日志</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("projmgrname") %></td><td><%# Eval("sstart", "{0:yyyy-MM-dd}") %></td><td><%# Eval("send", "{0:yyyy-MM-dd}") %></td><td><%# Eval("sdays") %></td><td><%# Eval("days") %></td><td><%# Eval("bidprice") %></td><td><%# Eval("remainprice") %></td><td><%# Eval("status") %></td><td><%# Eval("per2") %>%</td><td><%# Eval("note") %></td></tr></ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</asp:Content>
