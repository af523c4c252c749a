<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AD_Users2.aspx.cs" Inherits="Dotnet.Admin.Imports_AD_Users2" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>从指定AD导入用户</title></head>
<body>
    <form id="form1" runat="server">
        <h3>从指定AD导入用户</h3>
        <p>LDAP 路径：<asp:TextBox ID="txt_ad" runat="server" Columns="60" /></p>
        <p>测试账户：<asp:TextBox ID="txt_username" runat="server" /> <asp:Button ID="btn_test" runat="server" Text="测试" OnClick="btn_test_Click1" /></p>
        <p><asp:Button ID="btn_imports" runat="server" Text="导入" OnClick="btn_imports_Click" /></p>
    </form>
</body>
</html>
