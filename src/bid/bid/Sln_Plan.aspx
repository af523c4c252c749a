<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="Sln_Plan.aspx.cs" Inherits="bid.bid.Sln_Plan" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>项目名称：<asp:TextBox ID="txt_projname" runat="server" /> 负责人：<asp:TextBox ID="txt_projmgrname" runat="server" />
        <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" /></p>
    <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging" OnItemDataBound="lv_lists_ItemDataBound">
        <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目名称</th><th>负责人</th><th>开工</th><th>竣工</th><th>工期</th><th>合同工期</th><th>中标金额</th><th>余款</th><th>状态</th><th>里程碑</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
        <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("projmgrname") %></td><td><%# Eval("sstart", "{0:yyyy-MM-dd}") %></td><td><%# Eval("send", "{0:yyyy-MM-dd}") %></td><td><%# Eval("sdays") %></td><td><%# Eval("days") %></td><td><%# Eval("bidprice") %></td><td><%# Eval("remainprice") %></td><td><%# Eval("status") %></td><td><asp:Repeater ID="rpt_milestone" runat="server"><ItemTemplate><div><%# Eval("milestone") %> <%# Eval("PlanStartDate", "{0:yyyy-MM-dd}") %>~<%# Eval("PlanEndDate", "{0:yyyy-MM-dd}") %></div></ItemTemplate></asp:Repeater></td></tr></ItemTemplate>
    </asp:ListView>
    <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</asp:Content>
