<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="bid_bzj.aspx.cs" Inherits="bid.bid.bid_bzj" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>
        <asp:DropDownList ID="ddl_bzj" runat="server" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="">保证金已交?</asp:ListItem><asp:ListItem Value="1">已交</asp:ListItem><asp:ListItem Value="0">未交</asp:ListItem></asp:DropDownList>
        <asp:DropDownList ID="ddl_isth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="">保证金已退?</asp:ListItem><asp:ListItem Value="1">已退</asp:ListItem><asp:ListItem Value="0">未退</asp:ListItem></asp:DropDownList>
        <asp:DropDownList ID="ddl_bidstatus" runat="server" AutoPostBack="true" OnSelectedIndexChanged="search"><asp:ListItem Value="">投标状态</asp:ListItem><asp:ListItem>已中标</asp:ListItem><asp:ListItem>未中标</asp:ListItem><asp:ListItem>开标中</asp:ListItem><asp:ListItem>项目取消</asp:ListItem></asp:DropDownList>
    </p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
        <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目名称</th><th>类型</th><th>预算</th><th>保证金</th><th>已交</th><th>交纳金额</th><th>已退</th><th>退还金额</th><th>工期</th><th>公里</th><th>开标日期</th><th>阶段</th><th>状态</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("projtypes") %></td><td><%# Eval("budget") %></td><td><%# Eval("bzjmoney") %></td><td><input type="checkbox" data-t="is_bzj_give" data-id="<%# Eval("id") %>" <%# Eval("is_bzj_give").ToString() == "1" ? "checked" : "" %> /></td><td><%# Eval("givenmoney") %></td><td><input type="checkbox" data-t="is_bzj_return" data-id="<%# Eval("id") %>" <%# Eval("is_bzj_return").ToString() == "1" ? "checked" : "" %> /></td><td><%# Eval("returnmoney") %></td><td><%# Eval("days") %></td><td><%# Eval("km") %></td><td><%# Eval("biddate", "{0:yyyy-MM-dd}") %></td><td><%# Eval("stepname") %></td><td><%# BidStatus.GetStatus(Eval("bidstatus")) %></td></tr></ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
    <script>function InitClick() { document.querySelectorAll("input[data-t]").forEach(function (c) { c.onclick = function () { fetch("bid_bzj.aspx?t=" + c.dataset.t + "&id=" + c.dataset.id + "&value=" + (c.checked ? 1 : 0)); }; }); } InitClick();</script>
</asp:Content>
