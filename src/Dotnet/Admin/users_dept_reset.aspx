<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="users_dept_reset.aspx.cs" Inherits="Dotnet.Admin.Users_Dept_Reset" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>重建部门</title></head>
<body>
    <form id="form1" runat="server">
        <h3>按用户资料重建部门列表</h3>
        <asp:Button ID="Button2" runat="server" Text="重建部门" OnClick="Button1_Click" />
    </form>
</body>
</html>
