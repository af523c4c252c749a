<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BidList.aspx.cs" Inherits="bid.bid.BidList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标项目</title></head>
<body>
    <form id="form1" runat="server">
        <p>
            项目名称：<asp:TextBox ID="txt_projname" runat="server" />
            <asp:DropDownList ID="ddl_projtypes" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="">项目类型</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddl_bidmethod" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="">评价方法</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddl_auditstatus" runat="server">
                <asp:ListItem Value="">审批状态</asp:ListItem><asp:ListItem Value="0">审批中</asp:ListItem><asp:ListItem Value="1">已同意</asp:ListItem><asp:ListItem Value="-1">已拒绝</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddl_isbid" runat="server">
                <asp:ListItem Value="">是否中标</asp:ListItem><asp:ListItem Value="1">中标</asp:ListItem><asp:ListItem Value="0">未开标</asp:ListItem><asp:ListItem Value="-1">未中</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="search" runat="server" Text="查询" OnClick="search_Click" />
            <asp:Button ID="btn_export" runat="server" Text="导出Excel" OnClick="export_click" />
            共 <asp:Label ID="lbl_total" runat="server" /> 项
        </p>
        <asp:ListView ID="lv_lists" runat="server" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
            <LayoutTemplate><table id="list"><tr><th>ID</th><th>项目名称</th><th>类型</th><th>评价方法</th><th>预算</th><th>保证金</th><th>工期</th><th>报名开始</th><th>开标日期</th><th>负责人</th><th>区域</th><th>状态</th><th>中标</th><th></th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
            <ItemTemplate>
                <tr><td><%# Eval("id") %></td><td><a href="../bid2/details.aspx?id=<%# Eval("id") %>"><%# Eval("projname") %></a></td><td><%# Eval("projtypes") %></td><td><%# Eval("bidmethod") %></td>
                    <td><%# Eval("maxmoney") %></td><td><%# Eval("bidbzjmoney") %></td><td><%# Eval("days") %></td><td><%# Eval("starttime", "{0:yyyy-MM-dd}") %></td><td><%# Eval("biddate", "{0:yyyy-MM-dd}") %></td>
                    <td><%# Eval("projmgrname") %></td><td><%# Eval("projarea") %></td><td><%# GetStatus(Eval("auditstatus"), Eval("isdraft")) %></td><td><%# TipHelper.GetBid(Eval("isbid")) %></td>
                    <td><a href="#" onclick="if (confirm('确定删除吗？')) { var x = new XMLHttpRequest(); x.open('POST', 'BidList.aspx?t=del&id=<%# Eval("id") %>', false); x.send(); location.href = 'BidList.aspx'; } return false;">删除</a></td></tr>
            </ItemTemplate>
        </asp:ListView>
        <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20">
            <Fields><asp:NumericPagerField /></Fields>
        </asp:DataPager>
    </form>
</body>
</html>
