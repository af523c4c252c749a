<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Users_Role.aspx.cs" Inherits="Dotnet.Admin.Users_Role" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>角色管理</title></head>
<body>
    <form id="form1" runat="server">
        <h3>角色管理</h3>
        <p>
            角色名：<asp:TextBox ID="txt_catname" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_catname" ErrorMessage="请输入角色名" ValidationGroup="add" />
            <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" ValidationGroup="add" />
        </p>
        <asp:GridView ID="RoleList" runat="server" AutoGenerateColumns="false" DataSourceID="SqlDataSource1" DataKeyNames="id">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="id" HeaderText="编号" />
                <asp:BoundField DataField="rolename" HeaderText="角色名" />
            </Columns>
        </asp:GridView>
        <asp:LinkButton ID="lb_delete" runat="server" Text="删除选中" OnClick="lb_delete_Click" OnClientClick="return confirm('确定删除吗？');" />
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select id, rolename from users_roles order by id" />
    </form>
</body>
</html>
