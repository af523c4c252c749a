<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AuditingList.aspx.cs" Inherits="bid.bid.AuditingList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的审批</title></head>
<body>
    <form id="form1" runat="server">
        <h3>待我审批</h3>
        <asp:ListView ID="lv_list" runat="server" DataSourceID="SqlDataSource1">
            <LayoutTemplate><table><tr><th>ID</th><th>项目名称</th><th>开标日期</th><th></th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
            <ItemTemplate>
                <tr><td><%# Eval("id") %></td><td><a href="../bid2/details.aspx?id=<%# Eval("id") %>"><%# Eval("projname") %></a></td><td><%# Eval("biddate", "{0:yyyy-MM-dd}") %></td>
                    <td><a id="_a_<%# Eval("id") %>" href="Auditing.aspx?id=<%# Eval("id") %>" target="audit">审批</a></td></tr>
            </ItemTemplate>
            <EmptyDataTemplate>没有待审批的项目</EmptyDataTemplate>
        </asp:ListView>
        <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_list" PageSize="20">
            <Fields><asp:NumericPagerField /></Fields>
        </asp:DataPager>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnSelecting="SqlDataSource1_Selecting"
            SelectCommand="select id, projname, biddate from bid_lists where waituid=@uid order by id desc">
            <SelectParameters><asp:Parameter Name="uid" Type="Int32" /></SelectParameters>
        </asp:SqlDataSource>
        <iframe name="audit" width="600" height="300"></iframe>
    </form>
</body>
</html>
