<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add_pay.aspx.cs" Inherits="bid.bid.Add_pay" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>付款</title></head>
<body>
    <form id="form1" runat="server">
        <p>中标价：<asp:TextBox ID="bidprice" runat="server" ReadOnly="true" /></p>
        <p>付款金额：<asp:TextBox ID="paymoney" runat="server" /></p>
        <p>比例：<input type="text" name="rate" /></p>
        <p>付款日期：<asp:TextBox ID="paydate" runat="server" /></p>
        <p>事由：<asp:TextBox ID="reason" runat="server" /></p>
        <p>备注：<asp:TextBox ID="note" runat="server" TextMode="MultiLine" /></p>
        <asp:Button ID="btn_add" runat="server" Text="保存" OnClick="btn_add_Click" />
    </form>
</body>
</html>
