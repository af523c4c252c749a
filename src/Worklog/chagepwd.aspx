<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="chagepwd.aspx.cs" Inherits="Worklog.chagepwd" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>设置新密码</title></head>
<body>
    <form id="form1" runat="server">
        <h3>设置新密码</h3>
        <p>新密码：<asp:TextBox ID="pwd" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="pwd" ErrorMessage="请输入新密码" /></p>
        <p><asp:Button ID="btn_submit" runat="server" Text="确定" OnClick="btn_submit_Click" /></p>
    </form>
</body>
</html>
