<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_reporting.aspx.cs" Inherits="bid.bid.sln_details_reporting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>里程碑</title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="rpt_Milestone" runat="server"><ItemTemplate>
    <h4><%# Eval("milestone") %> <a onclick="return confirm('确定删除吗？');" href="sln_details_reporting.aspx?pid=<%# Eval("pid") %>&mid=<%# Eval("id") %>">删除</a></h4>
    <asp:GridView ID="gv_task" runat="server" AutoGenerateColumns="false" DataSource='<%# GetTaskFromMid(Eval("id")) %>' OnRowDataBound="rpt_Task_databind">
        <Columns>
            <asp:BoundField DataField="milestone" HeaderText="目标" />
            <asp:BoundField DataField="mgrname" HeaderText="负责人" />
            <asp:BoundField DataField="per" HeaderText="进度" />
            <asp:TemplateField HeaderText="锁定"><ItemTemplate><asp:Literal ID="ltLock" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="关闭"><ItemTemplate><asp:Literal ID="ltSignoff" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</ItemTemplate></asp:Repeater>
</form>
</body>
</html>
