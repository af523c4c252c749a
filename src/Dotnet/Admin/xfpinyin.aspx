<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="xfpinyin.aspx.cs" Inherits="Dotnet.Admin.Users_Xfpinyin" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>修复拼音</title></head>
<body>
    <form id="form1" runat="server">
        <h3>重建用户显示名的拼音首字母</h3>
        <asp:Button ID="btn_fix_pin" runat="server" Text="修复拼音" OnClick="btn_fix_pin_Click" />
    </form>
</body>
</html>
