<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BidProcessLog.aspx.cs" Inherits="bid.bid.BidProcessLog" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标进度</title></head>
<body>
    <form id="form1" runat="server">
        <p>
            <asp:DropDownList ID="ddl_per" runat="server">
                <asp:ListItem Value="">进度</asp:ListItem><asp:ListItem>0</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>100</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="search" runat="server" Text="查询" OnClick="search_Click" />
        </p>
        <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
            <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目名称</th><th>负责人</th><th>步骤</th><th>结果</th><th>说明</th><th>进度</th><th>中标</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
            <ItemTemplate>
                <tr><td><%# Eval("id") %></td><td><%# Eval("projname") %></td><td><%# Eval("projmgrname") %></td><td><%# Eval("procstep") %></td>
                    <td><%# Eval("result") %></td><td><%# Eval("note") %></td><td><%# Eval("per") %></td><td><%# TipHelper.GetBid(Eval("isbid")) %></td></tr>
            </ItemTemplate>
        </asp:ListView>
        <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
            <Fields><asp:NumericPagerField /></Fields>
        </asp:DataPager>
    </form>
</body>
</html>
