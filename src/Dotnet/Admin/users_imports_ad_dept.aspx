<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="users_imports_ad_dept.aspx.cs" Inherits="Dotnet.Admin.Users_Imports_AD_Dept" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>从AD导入部门</title></head>
<body>
    <form id="form1" runat="server">
        <h3>从AD导入部门</h3>
        <p><asp:Button ID="btn_import" runat="server" Text="导入" OnClick="btn_import_Click" /></p>
    </form>
</body>
</html>
