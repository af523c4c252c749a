<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pay_detail.aspx.cs" Inherits="bid.bid.pay_detail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>付款详情</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnl_rotate" runat="server">
<p>编号: <asp:Label ID="guid" runat="server" /></p>
<p>项目: <asp:Label ID="projname" runat="server" /></p>
<p>项目ID: <asp:Label ID="pid" runat="server" /></p>
<p>付款阶段: <asp:Label ID="paypurpose" runat="server" /></p>
<p>账户: <asp:Label ID="accountinfo" runat="server" /></p>
<p>开票金额: <asp:Label ID="invoicemoney" runat="server" /></p>
<p>实收金额: <asp:Label ID="realmoney" runat="server" /></p>
<p>付款日期: <asp:Label ID="dt_paydate" runat="server" /></p>
<p>区域: <asp:Label ID="area" runat="server" /></p>
<p>比例: <asp:Label ID="per3" runat="server" /></p>
<p>经办人: <asp:Label ID="opname" runat="server" /></p>
<p>备注: <asp:Label ID="note" runat="server" /></p>
</asp:Panel>
</form>
</body>
</html>
