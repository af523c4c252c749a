<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details.aspx.cs" Inherits="bid.bid.sln_details" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>项目概况</title></head>
<body>
<form id="form1" runat="server">
<p><a href="sln_details_edit.aspx?pid=<%= pid %>">编辑</a> | <a href="sln_details_contract.aspx?pid=<%= pid %>">合同</a> | <a href="sln_details_file.aspx?pid=<%= pid %>">文件</a> | <a href="sln_details_gantt.aspx?pid=<%= pid %>">甘特图</a> | <a href="sln_details_log.aspx?pid=<%= pid %>">日志</a> | <a href="sln_details_pay.aspx?pid=<%= pid %>">付款</a> | <a href="sln_details_plan.aspx?pid=<%= pid %>">计划</a> | <a href="sln_details_progress.aspx?pid=<%= pid %>">进度</a> | <a href="sln_details_status.aspx?pid=<%= pid %>">状态</a> | <a href="sln_details_reporting.aspx?pid=<%= pid %>">里程碑</a> | <a href="sln_detail_intro.edit.aspx?pid=<%= pid %>">介绍</a></p>
<asp:Panel ID="pnl1" runat="server">
<p>projname: <asp:Label ID="projname" runat="server" /></p>
<p>projtypes: <asp:Label ID="projtypes" runat="server" /></p>
<p>maxmoney: <asp:Label ID="maxmoney" runat="server" /></p>
<p>days: <asp:Label ID="days" runat="server" /></p>
<p>km: <asp:Label ID="km" runat="server" /></p>
<p>projarea: <asp:Label ID="projarea" runat="server" /></p>
<p>address: <asp:Label ID="address" runat="server" /></p>
<p>note: <asp:Label ID="note" runat="server" /></p>
</asp:Panel>
<asp:Panel ID="pnl_bid" runat="server">
<p>bidcompany: <asp:Label ID="bidcompany" runat="server" /></p>
<p>projmgrname: <asp:Label ID="projmgrname" runat="server" /></p>
<p>builder: <asp:Label ID="builder" runat="server" /></p>
<p>bidprice: <asp:Label ID="bidprice" runat="server" /></p>
<p>remainprice: <asp:Label ID="remainprice" runat="server" /></p>
<p>dt_sstart: <asp:Label ID="dt_sstart" runat="server" /></p>
<p>dt_send: <asp:Label ID="dt_send" runat="server" /></p>
<p>dt_checkdate: <asp:Label ID="dt_checkdate" runat="server" /></p>
<p>maintain: <asp:Label ID="maintain" runat="server" /></p>
<p>auditprice: <asp:Label ID="auditprice" runat="server" /></p>
</asp:Panel>
<p>标书已取:<%= is_bid_doc_get ? "√" : "×" %> 保证金已退:<%= is_bzj_return ? "√" : "×" %> 履约金已退:<%= is_agree_money_return ? "√" : "×" %> 电子标书已取:<%= is_bid_edoc_get ? "√" : "×" %> 合同已签:<%= is_contract_get ? "√" : "×" %> 竣工图已交:<%= is_jgpic_get ? "√" : "×" %> 竣工资料已交:<%= is_jgdoc_get ? "√" : "×" %> 工程款已结清:<%= is_jgmoney_finished ? "√" : "×" %> 审计资料已取:<%= is_audit_doc_get ? "√" : "×" %></p>
<asp:TextBox ID="txt_slnnote" runat="server" TextMode="MultiLine" />
</form>
</body>
</html>
