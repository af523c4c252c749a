<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="users_lists.aspx.cs" Inherits="Dotnet.Admin.Users_Lists" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户管理</title></head>
<body>
    <form runat="server">
        <h3>用户管理 <a href="users_edituser.aspx">添加用户</a></h3>
        <p>
            姓名：<asp:TextBox ID="txt_username" runat="server" />
            部门：<asp:DropDownList ID="ddl_dept" runat="server" />
            <asp:Button ID="btnsearch" runat="server" Text="查询" OnClick="btnsearch_Click" />
        </p>
        <asp:ListView ID="ListView1" runat="server" DataSourceID="SqlDataSource1">
            <LayoutTemplate>
                <table id="users">
                    <tr><th></th><th>登录名</th><th>显示名</th><th>部门</th><th>邮件</th><th></th></tr>
                    <tr id="itemPlaceholder" runat="server" />
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" name="hf_ids" value="<%# Eval("uid") %>" /></td>
                    <td><%# Eval("username") %></td>
                    <td><%# Eval("displayname") %></td>
                    <td><%# Eval("department") %></td>
                    <td><%# Eval("email") %></td>
                    <td><a href="users_edituser.aspx?id=<%# Eval("uid") %>">编辑</a> <a href="SetRight.aspx?id=<%# Eval("uid") %>">角色</a></td>
                </tr>
            </ItemTemplate>
        </asp:ListView>
        <asp:DataPager ID="DataPager1" runat="server" PagedControlID="ListView1" PageSize="20">
            <Fields><asp:NumericPagerField /></Fields>
        </asp:DataPager>
        <asp:LinkButton ID="btn_del" runat="server" Text="删除选中" OnClick="btn_del_Click" OnClientClick="return confirm('确定删除吗？');" />
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
            SelectCommand="select uid, username, displayname, department, email from users_users where (@name='' or username like '%'+@name+'%' or displayname like '%'+@name+'%' or pinyin like @name+'%') and (@dept='' or department=@dept) order by uid">
            <SelectParameters>
                <asp:ControlParameter Name="name" ControlID="txt_username" PropertyName="Text" ConvertEmptyStringToNull="false" />
                <asp:ControlParameter Name="dept" ControlID="ddl_dept" PropertyName="SelectedValue" ConvertEmptyStringToNull="false" />
            </SelectParameters>
        </asp:SqlDataSource>
    </form>
</body>
</html>
