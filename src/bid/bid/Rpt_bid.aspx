<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Rpt_bid.aspx.cs" Inherits="bid.bid.Rpt_bid" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标统计</title></head>
<body>
    <form id="form1" runat="server">
        <p><asp:TextBox ID="txt_dt1" runat="server" /> 至 <asp:TextBox ID="txt_dt2" runat="server" />
            <asp:Button ID="btn_search" runat="server" Text="统计" OnClick="btn_search_Click" /></p>
        <table>
            <tr><td>投标总数</td><td><asp:Label ID="lbl_total" runat="server" /></td></tr>
            <tr><td>中标数</td><td><asp:Label ID="lbl_bid" runat="server" /></td></tr>
            <tr><td>中标率</td><td><asp:Label ID="lbl_rate" runat="server" /> (<asp:Label ID="lbl_rate2" runat="server" />)</td></tr>
            <tr><td>保证金总额</td><td><asp:Label ID="lbl_totalmoney" runat="server" /></td></tr>
            <tr><td>已交</td><td><asp:Label ID="lbl_givemoney" runat="server" /></td></tr>
            <tr><td>已退</td><td><asp:Label ID="lbl_returnmoney" runat="server" /></td></tr>
            <tr><td>未退</td><td><asp:Label ID="lbl_notreturnmoney" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
