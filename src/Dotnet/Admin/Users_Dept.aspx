<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Users_Dept.aspx.cs" Inherits="Dotnet.Admin.Users_Dept" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>部门管理</title></head>
<body>
    <form runat="server">
        <h3>部门管理</h3>
        <p>
            部门名：<asp:TextBox ID="txt_catname" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_catname" ErrorMessage="请输入部门名" ValidationGroup="add" />
            排序：<asp:TextBox ID="txt_orderid" runat="server" Text="0" Width="40" />
            <asp:Button ID="btn_add" runat="server" Text="添加" OnClick="btn_add_Click" ValidationGroup="add" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataSourceID="SqlDataSource1">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="catname" HeaderText="部门" />
                <asp:TemplateField HeaderText="排序">
                    <ItemTemplate>
                        <asp:HiddenField ID="hf_id" runat="server" Value='<%# Eval("id") %>' />
                        <asp:TextBox ID="txt_orderid" runat="server" Text='<%# Eval("orderid") %>' Width="40" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:LinkButton ID="lb_delete" runat="server" Text="删除选中" OnClick="lb_delete_Click" OnClientClick="return confirm('确定删除吗？');" />
        <asp:LinkButton ID="lb_update_order" runat="server" Text="保存排序" OnClick="lb_update_order_Click" />
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select id, catname, orderid from users_dept order by orderid, id" />
    </form>
</body>
</html>
