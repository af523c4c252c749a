<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_contract.aspx.cs" Inherits="bid.bid.sln_details_contract" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>合同</title></head>
<body>
<form id="form1" runat="server">
<table>
<asp:Repeater ID="rpt_contracts" runat="server"><ItemTemplate><tr><td><%# Eval("contract_name") %></td><td><%# Eval("contract_types") %></td><td><%# Eval("contract_code") %></td><td><%# Eval("contract_prop") %></td><td><%# Eval("sign_date") %></td><td><%# Eval("sign_dept") %></td><td><%# Eval("contract_money") %></td><td><%# Eval("paystatus") %></td><td><%# GetExcel(Eval("guid")) %></td></tr></ItemTemplate></asp:Repeater>
</table>
</form>
</body>
</html>
