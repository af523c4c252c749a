<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Add_milestone.aspx.cs" Inherits="bid.bid.Add_milestone" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>里程碑</title></head>
<body>
    <form id="form1" runat="server">
        <p>里程碑：<asp:TextBox ID="txt_milestone" runat="server" />
            <asp:RequiredFieldValidator ID="rf" runat="server" ControlToValidate="txt_milestone" ErrorMessage="请输入里程碑" /></p>
        <p>优先级：<asp:DropDownList ID="ddl_priority" runat="server">
            <asp:ListItem Value="1">高</asp:ListItem>
            <asp:ListItem Value="2" Selected="True">中</asp:ListItem>
            <asp:ListItem Value="3">低</asp:ListItem>
        </asp:DropDownList></p>
        <p>排序：<asp:TextBox ID="txt_orderid" runat="server" /></p>
        <p>负责人：<asp:TextBox ID="txt_mgrname" runat="server" /></p>
        <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" />
        <asp:Button ID="btn_edit" runat="server" Text="保存" OnClick="btn_edit_Click" />
        <asp:Button ID="btn_del" runat="server" Text="删除" OnClick="btn_del_Click" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
    </form>
</body>
</html>
