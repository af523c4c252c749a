<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_detail.aspx.cs" Inherits="bid.bid.sln_detail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>项目执行</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnl1" runat="server">
<p>projname: <asp:Label ID="projname" runat="server" /></p>
<p>projtypes: <asp:Label ID="projtypes" runat="server" /></p>
<p>bidcompany: <asp:Label ID="bidcompany" runat="server" /></p>
<p>pcontactname: <asp:Label ID="pcontactname" runat="server" /></p>
<p>pcontacttel: <asp:Label ID="pcontacttel" runat="server" /></p>
<p>budget: <asp:Label ID="budget" runat="server" /></p>
<p>days: <asp:Label ID="days" runat="server" /></p>
<p>km: <asp:Label ID="km" runat="server" /></p>
<p>city: <asp:Label ID="city" runat="server" /></p>
<p>address: <asp:Label ID="address" runat="server" /></p>
<p>mycompany: <asp:Label ID="mycompany" runat="server" /></p>
<p>projmgr: <asp:Label ID="projmgr" runat="server" /></p>
<p>realmgr: <asp:Label ID="realmgr" runat="server" /></p>
<p>realprice: <asp:Label ID="realprice" runat="server" /></p>
<p>receivemoney: <asp:Label ID="receivemoney" runat="server" /></p>
<p>remainmoney: <asp:Label ID="remainmoney" runat="server" /></p>
<p>dt_sstart: <asp:Label ID="dt_sstart" runat="server" /></p>
<p>dt_send: <asp:Label ID="dt_send" runat="server" /></p>
<p>sdays: <asp:Label ID="sdays" runat="server" /></p>
<p>dt_checkdate: <asp:Label ID="dt_checkdate" runat="server" /></p>
<p>maintain: <asp:Label ID="maintain" runat="server" /></p>
<p>auditprice: <asp:Label ID="auditprice" runat="server" /></p>
</asp:Panel>
<p>标书已取:<%= is_bid_doc_get ? "√" : "×" %> 履约金已退:<%= is_agree_money_return ? "√" : "×" %> 电子标书已取:<%= is_bid_edoc_get ? "√" : "×" %> 合同已签:<%= is_contract_get ? "√" : "×" %> 竣工图已交:<%= is_jgpic_get ? "√" : "×" %> 竣工资料已交:<%= is_jgdoc_get ? "√" : "×" %> 工程款已结清:<%= is_jgmoney_finished ? "√" : "×" %> 审计资料已取:<%= is_audit_doc_get ? "√" : "×" %></p>
<a href="sln_detail_edit.aspx?pid=<%= pid %>">编辑</a>
</form>
</body>
</html>
