<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add_target.aspx.cs" Inherits="bid.bid.Add_target" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>计划任务</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>任务</td><td><asp:TextBox ID="txt_target" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_target" ErrorMessage="请输入任务" /></td></tr>
            <tr><td>颜色</td><td><asp:TextBox ID="txt_color" runat="server" /></td></tr>
            <tr><td>计划开始</td><td><asp:TextBox ID="txt_planstartdate" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_planstartdate" ErrorMessage="请输入计划开始日期" /></td></tr>
            <tr><td>计划结束</td><td><asp:TextBox ID="txt_planenddate" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_planenddate" ErrorMessage="请输入计划结束日期" /></td></tr>
            <tr><td>实际开始</td><td><asp:TextBox ID="txt_actualstartdate" runat="server" /></td></tr>
            <tr><td>实际结束</td><td><asp:TextBox ID="txt_actualenddate" runat="server" /></td></tr>
            <tr><td>说明</td><td><asp:TextBox ID="txt_remarks" runat="server" /></td></tr>
            <tr><td>进度(%)</td><td><asp:TextBox ID="txt_per" runat="server" Text="0" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txt_per" ValidationExpression="\d+" ErrorMessage="请输入整数" />
                <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txt_per" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage="0-100" /></td></tr>
            <tr><td>负责人</td><td><asp:TextBox ID="txt_mgrname" runat="server" /></td></tr>
            <tr id="tr_reason" runat="server" visible="false"><td>变更原因</td><td><asp:TextBox ID="txt_reason" runat="server" /><br /><asp:Label ID="lbl_reason" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
        <asp:Button ID="btn_edit" runat="server" Text="保存" OnClick="btn_edit_Click" />
        <asp:Button ID="btn_del" runat="server" Text="删除" OnClick="btn_del_Click" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
    </form>
</body>
</html>
