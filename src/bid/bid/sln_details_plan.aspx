<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_plan.aspx.cs" Inherits="bid.bid.sln_details_plan" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>计划</title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="rpt_milestone" runat="server"><ItemTemplate>
    <h4><%# Eval("milestone") %></h4>
    <table><asp:Repeater ID="rpt_task" runat="server" DataSource='<%# GetDetail(Eval("id")) %>'><ItemTemplate><tr><td><%# Eval("milestone") %></td><td><%# Eval("mgrname") %></td><td><%# DtHelper.GetDay(Eval("planstartdate")) %></td><td><%# DtHelper.GetDay(Eval("planenddate")) %></td><td><%# Eval("per") %>%</td></tr></ItemTemplate></asp:Repeater></table>
</ItemTemplate></asp:Repeater>
</form>
</body>
</html>
