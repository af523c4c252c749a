<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="details.aspx.cs" Inherits="bid.bid2.details" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标详情</title></head>
<body>
    <p>审批状态：<asp:Label ID="lbl_process" runat="server" Text="审批中" />
        <asp:PlaceHolder ID="ph_audit" runat="server"><a href="../bid/Auditing.aspx?id=<%= id %>">审批</a></asp:PlaceHolder>
        <asp:PlaceHolder ID="ph_cancel" runat="server" />
        <asp:PlaceHolder ID="pl_fh" runat="server" />
        <asp:PlaceHolder ID="ph_sumitaudit" runat="server" Visible="false"><a href="../bid/NextStep.aspx?id=<%= id %>">提交审批</a></asp:PlaceHolder></p>
    <asp:Panel ID="pnl1" runat="server">
        <table>
            <tr><td>项目名称</td><td><asp:Label ID="projname" runat="server" /></td></tr>
            <tr><td>项目类型</td><td><asp:Label ID="projtypes" runat="server" /></td></tr>
            <tr><td>保证金</td><td><asp:Label ID="bidbzjmoney" runat="server" /></td></tr>
            <tr><td>预算</td><td><asp:Label ID="maxmoney" runat="server" /></td></tr>
            <tr><td>工期</td><td><asp:Label ID="days" runat="server" /></td></tr>
            <tr><td>面积</td><td><asp:Label ID="km" runat="server" /></td></tr>
            <tr><td>区域限定</td><td><asp:Label ID="bidarealimit" runat="server" /></td></tr>
            <tr><td>投标单位</td><td><asp:Label ID="bidcompany" runat="server" /></td></tr>
            <tr><td>评价方法</td><td><asp:Label ID="bidmethod" runat="server" /></td></tr>
            <tr><td>录入人</td><td><asp:Label ID="opusername" runat="server" /></td></tr>
            <tr><td>录入时间</td><td><asp:Label ID="dt_opdate" runat="server" /></td></tr>
            <tr><td>开标日期</td><td><asp:Label ID="dt_biddate" runat="server" /></td></tr>
            <tr><td>开标地点</td><td><asp:Label ID="bidplace" runat="server" /></td></tr>
            <tr><td>联系人</td><td><asp:Label ID="pcontactname" runat="server" /></td></tr>
            <tr><td>联系电话</td><td><asp:Label ID="pcontacttel" runat="server" /></td></tr>
            <tr><td>联系邮箱</td><td><asp:Label ID="pcontactemail" runat="server" /></td></tr>
            <tr><td>区域</td><td><asp:Label ID="projarea" runat="server" /></td></tr>
            <tr><td>地址</td><td><asp:Label ID="address" runat="server" /></td></tr>
            <tr><td>企业资质</td><td><asp:Label ID="companycer" runat="server" /></td></tr>
            <tr><td>项目负责人</td><td><asp:Label ID="projmgrname" runat="server" /></td></tr>
            <tr><td>负责人资质</td><td><asp:Label ID="projmgrcer" runat="server" /></td></tr>
            <tr><td>其他要求</td><td><asp:Label ID="companyotherrequire" runat="server" /></td></tr>
            <tr><td>链接</td><td><asp:Label ID="link" runat="server" /></td></tr>
            <tr><td>备注</td><td><asp:Label ID="note" runat="server" /></td></tr>
            <tr><td>报名时间</td><td><asp:Literal ID="time" runat="server" /></td></tr>
        </table>
    </asp:Panel>
    <h4>附件</h4>
    <ul><asp:Repeater ID="rpt_attach" runat="server"><ItemTemplate><li><%# HttpUtility.HtmlEncode(Eval("filename")) %></li></ItemTemplate></asp:Repeater></ul>
    <h4>审批</h4>
    <table id="flow">
        <tr><td>申请</td><td><asp:Label ID="lbl_noteapp" runat="server" /></td></tr>
        <tr><td>市场调研</td><td><asp:Label ID="lbl_notesc" runat="server" /></td></tr>
        <tr><td>工程</td><td><asp:Label ID="lbl_notegc" runat="server" /></td></tr>
        <tr><td>技术风险</td><td><asp:Label ID="lbl_notejs" runat="server" /></td></tr>
        <tr><td>财务成本</td><td><asp:Label ID="lbl_notecw" runat="server" /></td></tr>
        <tr><td>总经理</td><td><asp:Label ID="lbl_notezjl" runat="server" /></td></tr>
        <tr><td>董事长</td><td><asp:Label ID="lbl_notedsz" runat="server" /></td></tr>
    </table>
    <asp:Label ID="lbl_flow" runat="server" />
    <h4>进度</h4>
    <table id="log"><asp:Repeater ID="rpt_log" runat="server"><ItemTemplate>
        <tr><td><%# Eval("date", "{0:yyyy-MM-dd}") %></td><td><%# HttpUtility.HtmlEncode(Eval("procstep")) %></td><td><%# HttpUtility.HtmlEncode(Eval("result")) %></td><td><%# HttpUtility.HtmlEncode(Eval("note")) %></td><td><%# HttpUtility.HtmlEncode(Eval("procusername")) %></td><td><%# Eval("per") %></td></tr>
    </ItemTemplate></asp:Repeater></table>
</body>
</html>
