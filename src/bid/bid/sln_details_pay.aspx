<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_pay.aspx.cs" Inherits="bid.bid.sln_details_pay" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>付款</title></head>
<body>
<form id="form1" runat="server">
<p>合同额 <%= total %>，已付 <%= pay %>，未付 <%= remain %>，<%= per %>%</p>
<asp:GridView ID="gv_pay" runat="server" DataSourceID="sds" AutoGenerateColumns="false">
    <Columns><asp:BoundField DataField="paydate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" /><asp:BoundField DataField="paymoney" HeaderText="金额" /><asp:BoundField DataField="paypurpose" HeaderText="阶段" /><asp:BoundField DataField="note" HeaderText="备注" /></Columns>
</asp:GridView>
<asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select id, paydate, paymoney, paypurpose, note from sln_pay where pid=@pid order by id desc">
    <SelectParameters><asp:QueryStringParameter Name="pid" QueryStringField="pid" DefaultValue="0" Type="Int32" /></SelectParameters>
</asp:SqlDataSource>
</form>
</body>
</html>
