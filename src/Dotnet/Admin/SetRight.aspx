<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SetRight.aspx.cs" Inherits="Dotnet.Admin.Users_SetRight" %>
<%@ Register Namespace="Dotnetcms.Controls" Assembly="Suite" TagPrefix="dn" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>设置角色</title></head>
<body>
    <form id="form1" runat="server">
        <h3>设置角色 <asp:Label ID="lbl_username" runat="server" /></h3>
        <dn:xMover ID="ctlRoles" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
        <asp:Button ID="reset" runat="server" Text="重置角色" OnClick="reset_Click" />
    </form>
</body>
</html>
