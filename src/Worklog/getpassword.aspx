<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="getpassword.aspx.cs" Inherits="Worklog.getpassword" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>找回密码</title></head>
<body>
    <form id="form1" runat="server">
        <h3>找回密码</h3>
        <p>邮箱：<asp:TextBox ID="myemail" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="myemail" ErrorMessage="请输入邮箱" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="myemail" ErrorMessage="邮箱格式不正确" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></p>
        <p><asp:Button ID="btn_getpassword" runat="server" Text="发送" OnClick="btn_getpassword_Click" /></p>
    </form>
</body>
</html>
