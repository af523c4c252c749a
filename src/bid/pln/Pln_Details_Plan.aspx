<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pln_Details_Plan.aspx.cs" Inherits="bid.pln.pln_details_plan" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>项目计划</title></head>
<body>
    <p><a href="../bid/Add_milestone.aspx?pid=<%= pid %>">添加里程碑</a></p>
    <asp:Repeater ID="rpt_milestone" runat="server">
        <ItemTemplate>
            <h4><a href="../bid/Add_milestone.aspx?pid=<%# Eval("pid") %>&id=<%# Eval("id") %>"><%# Eval("milestone") %></a>
                <a href="../bid/Add_target.aspx?pid=<%# Eval("pid") %>&mid=<%# Eval("id") %>">添加任务</a></h4>
            <table>
                <asp:Repeater runat="server" DataSource='<%# GetDetail(Eval("id")) %>'>
                    <ItemTemplate>
                        <tr><td><a href="../bid/Add_target.aspx?pid=<%# Eval("pid") %>&tid=<%# Eval("id") %>"><%# Eval("milestone") %></a></td>
                            <td><%# DtHelper.FormatDt(Eval("planstartdate")) %></td><td><%# DtHelper.FormatDt(Eval("planenddate")) %></td>
                            <td><%# DtHelper.FormatDt(Eval("actualstartdate")) %></td><td><%# DtHelper.FormatDt(Eval("actualenddate")) %></td>
                            <td><%# Eval("per") %>%</td><td><%# Eval("mgrname") %></td></tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
        </ItemTemplate>
    </asp:Repeater>
</body>
</html>
