<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Config_Email_EWS.aspx.cs" Inherits="Appform.Admin.Config_Email_EWS" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Exchange 邮件设置</title></head>
<body>
    <form id="form1" runat="server">
        <h3>Exchange(EWS) 邮件设置</h3>
        <p><asp:LinkButton ID="lb_switch" runat="server" Text="切换到 SMTP 设置" OnClick="lb_switch_Click" /></p>
        <p><asp:CheckBox ID="cb_issendmail" runat="server" Text="系统发送邮件通知" /></p>
        <p>用户名：<asp:TextBox ID="txt_ews_username" runat="server" /></p>
        <p>密码：<asp:TextBox ID="txt_ews_password" runat="server" TextMode="Password" />（不修改请留空）</p>
        <p>域：<asp:TextBox ID="txt_ews_domain" runat="server" /></p>
        <p>EWS 地址：<asp:TextBox ID="txt_ews_exchangewebservice" runat="server" /></p>
        <p>版本：<asp:DropDownList ID="ddl_ews_exchangeversion" runat="server">
            <asp:ListItem>Exchange2007_SP1</asp:ListItem>
            <asp:ListItem>Exchange2010</asp:ListItem>
            <asp:ListItem>Exchange2010_SP1</asp:ListItem>
            <asp:ListItem>Exchange2010_SP2</asp:ListItem>
            <asp:ListItem>Exchange2013</asp:ListItem>
            <asp:ListItem>Exchange2013_SP1</asp:ListItem>
        </asp:DropDownList></p>
        <p>发件邮箱：<asp:TextBox ID="txt_ews_mail" runat="server" /></p>
        <p>抬头：<asp:TextBox ID="txt_organizer" runat="server" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
        <p>测试邮箱：<asp:TextBox ID="txt_text" runat="server" /> <asp:Button ID="btn_test" runat="server" Text="发送测试邮件" OnClick="btn_test_Click" /></p>
    </form>
</body>
</html>
