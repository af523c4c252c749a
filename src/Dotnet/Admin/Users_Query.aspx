<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Users_Query.aspx.cs" Inherits="Dotnet.Admin.Users_Query" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>用户查询</title></head>
<body>
    <form id="form1" runat="server">
        <p><a href="Users_Query.aspx">按角色</a> | <a href="Users_Query.aspx?t=dept">按部门</a></p>
        <table>
            <tr>
                <td valign="top">
                    <asp:ListBox ID="lb_lists" runat="server" Rows="15" AutoPostBack="true" OnSelectedIndexChanged="lb_lists_SelectedIndexChanged" />
                </td>
                <td valign="top">
                    共 <asp:Literal ID="lt_number" runat="server" /> 人
                    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" />
                </td>
            </tr>
        </table>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnSelected="SqlDataSource1_Selected" />
    </form>
</body>
</html>
