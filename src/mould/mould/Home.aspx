<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="mould.mould.Home" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>首页</title></head>
<body>
    <p><asp:Image ID="img_avtor" runat="server" /> <asp:Label ID="lbl_userinfo" runat="server" /> 部门：<asp:Label ID="lbl_dept" runat="server" /> 区域：<asp:Label ID="lbl_area" runat="server" /></p>
    <p>项目总数：<asp:Label ID="lbl_total" runat="server" /> 中标：<asp:Label ID="lbl_total_bid" runat="server" /> 中标率：<%= _rate %>%</p>
    <p>今年项目：<asp:Label ID="lbl_thisyeartotal" runat="server" /> 今年中标：<asp:Label ID="lbl_thisyearbid" runat="server" /></p>
    <h3>15天内开标</h3>
    <asp:ListView ID="lv_lists" runat="server">
        <LayoutTemplate>
            <table id="lists">
                <tr><th>编号</th><th>项目名称</th><th>预算</th><th>保证金</th><th>工期</th><th>城市</th><th>类型</th><th>评标方式</th><th>区域限制</th><th>阶段</th><th>开标日期</th><th>开标地点</th><th>项目经理资质</th><th>区域</th></tr>
                <asp:PlaceHolder ID="itemPlaceholder" runat="server" />
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr><td><%# Eval("projcode") %></td><td><%# Eval("projname") %></td><td><%# Eval("budget") %></td><td><%# Eval("bzjmoney") %></td><td><%# Eval("days") %></td><td><%# Eval("city") %></td><td><%# Eval("projtypes") %></td><td><%# Eval("bidmethod") %></td><td><%# Eval("bidarealimit") %></td><td><%# Eval("stepname") %></td><td><%# Eval("biddate", "{0:yyyy-MM-dd}") %></td><td><%# Eval("bidplace") %></td><td><%# Eval("projmgrcer") %></td><td><%# Eval("area") %></td></tr>
        </ItemTemplate>
    </asp:ListView>
</body>
</html>
