<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Config_Email.aspx.cs" Inherits="Helpdesk.Admin.Config_Email" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>邮件设置</title></head>
<body>
    <form id="form1" runat="server">
        <h3>SMTP 邮件设置</h3>
        <p><asp:LinkButton ID="lb_switch" runat="server" Text="切换到 Exchange(EWS) 设置" OnClick="lb_switch_Click" /></p>
        <p><asp:CheckBox ID="cb_issendmail" runat="server" Text="系统发送邮件通知" /></p>
        <p>用户名：<asp:TextBox ID="txt_username" runat="server" /></p>
        <p>密码：<asp:TextBox ID="txt_pwd" runat="server" /></p>
        <p>SMTP：<asp:TextBox ID="txt_smtp" runat="server" /></p>
        <p>端口：<asp:TextBox ID="txt_port" runat="server" /> <asp:CheckBox ID="cb_isssl" runat="server" Text="SSL" /></p>
        <p>发件邮箱：<asp:TextBox ID="txt_mail" runat="server" /></p>
        <p>发件人：<asp:TextBox ID="txt_friendlyname" runat="server" /></p>
        <p>抬头：<asp:TextBox ID="txt_organizer" runat="server" /></p>
        <p><asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" /></p>
        <p>测试邮箱：<asp:TextBox ID="txt_testemail" runat="server" /> <asp:Button ID="test" runat="server" Text="发送测试邮件" OnClick="test_Click" /></p>
    </form>
</body>
</html>
