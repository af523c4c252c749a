<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="projlist.aspx.cs" Inherits="bid.bid.Projlist" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标项目</title></head>
<body>
<form id="form1" runat="server">
<p>项目名称 <asp:TextBox ID="txt_projname" runat="server" />
类型 <asp:DropDownList ID="ddl_projtypes" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
评价方法 <asp:DropDownList ID="ddl_bidmethod" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
审批 <asp:DropDownList ID="ddl_auditstatus" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">已同意</asp:ListItem><asp:ListItem Value="-1">已拒绝</asp:ListItem><asp:ListItem Value="0">审批中</asp:ListItem></asp:DropDownList>
中标 <asp:DropDownList ID="ddl_isbid" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">中标</asp:ListItem><asp:ListItem Value="0">未定</asp:ListItem><asp:ListItem Value="-1">未中标</asp:ListItem></asp:DropDownList></p>
<p>报名 <asp:TextBox ID="txt_starttime1" runat="server" />-<asp:TextBox ID="txt_starttime2" runat="server" />
开标 <asp:TextBox ID="txt_biddate1" runat="server" />-<asp:TextBox ID="txt_biddate2" runat="server" />
负责人 <asp:TextBox ID="txt_projmgrname" runat="server" />
<asp:Button ID="search" runat="server" Text="查询" OnClick="search_Click" />
<asp:Button ID="btn_export" runat="server" Text="导出" OnClick="export_click" /></p>
<asp:ListView ID="lv_lists" runat="server" OnSorting="ListView_Sorting" OnPagePropertiesChanging="lv_lists_PagePropertiesChanging">
    <LayoutTemplate><table id="list"><tr><th><asp:LinkButton ID="lb_id" runat="server" CommandName="Sort" CommandArgument="id">编号</asp:LinkButton></th><th><asp:LinkButton ID="lb_auditstatus" runat="server" CommandName="Sort" CommandArgument="auditstatus">状态</asp:LinkButton></th><th><asp:LinkButton ID="lb_projname" runat="server" CommandName="Sort" CommandArgument="projname">项目名称</asp:LinkButton></th><th><asp:LinkButton ID="lb_days" runat="server" CommandName="Sort" CommandArgument="days">工期</asp:LinkButton></th><th><asp:LinkButton ID="lb_maxmoney" runat="server" CommandName="Sort" CommandArgument="maxmoney">预算</asp:LinkButton></th><th><asp:LinkButton ID="lb_bidbzjmoney" runat="server" CommandName="Sort" CommandArgument="bidbzjmoney">保证金</asp:LinkButton></th><th><asp:LinkButton ID="lb_is_bzj_return" runat="server" CommandName="Sort" CommandArgument="is_bzj_return">保证金退还</asp:LinkButton></th><th><asp:LinkButton ID="lb_bidarealimit" runat="server" CommandName="Sort" CommandArgument="bidarealimit">区域限定</asp:LinkButton></th><th><asp:LinkButton ID="lb_starttime" runat="server" CommandName="Sort" CommandArgument="starttime">报名开始</asp:LinkButton></th><th><asp:LinkButton ID="lb_biddate" runat="server" CommandName="Sort" CommandArgument="biddate">开标日期</asp:LinkButton></th><th><asp:LinkButton ID="lb_bidmethod" runat="server" CommandName="Sort" CommandArgument="bidmethod">评价方法</asp:LinkButton></th><th><asp:LinkButton ID="lb_projmgrname" runat="server" CommandName="Sort" CommandArgument="projmgrname">负责人</asp:LinkButton></th><th><asp:LinkButton ID="lb_isbid" runat="server" CommandName="Sort" CommandArgument="isbid">中标</asp:LinkButton></th><th>项目类型</th></tr><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
    <ItemTemplate><tr><td><%# Eval("id") %></td><td><%# GetStatus(Eval("auditstatus"), Eval("isdraft")) %></td><td><%# Eval("projname") %></td><td><%# Eval("days") %></td><td><%# Eval("maxmoney") %></td><td><%# Eval("bidbzjmoney") %></td><td><%# Eval("is_bzj_return") %></td><td><%# Eval("bidarealimit") %></td><td><%# Eval("starttime") %></td><td><%# Eval("biddate") %></td><td><%# Eval("bidmethod") %></td><td><%# Eval("projmgrname") %></td><td><%# Eval("isbid") %></td><td><%# Eval("projtypes") %></td></tr></ItemTemplate>
</asp:ListView>
<asp:DataPager ID="DataPager1" runat="server" PagedControlID="lv_lists" PageSize="20"><Fields><asp:NumericPagerField /></Fields></asp:DataPager>
</form>
</body>
</html>
