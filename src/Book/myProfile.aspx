<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="myProfile.aspx.cs" Inherits="Book.MyProfile" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>我的资料</title></head>
<body>
    <form id="form1" runat="server">
        <h3>我的资料</h3>
        <table>
            <tr><td>登录名</td><td><asp:TextBox ID="username" runat="server" ReadOnly="true" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="username" ErrorMessage="请输入登录名" /></td></tr>
            <tr><td>新密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" />（不改请留空）</td></tr>
            <tr><td>显示名</td><td><asp:TextBox ID="txt_displayname" runat="server" /></td></tr>
            <tr><td>性别</td><td><asp:DropDownList ID="ddl_sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>部门</td><td><asp:TextBox ID="department" runat="server" /></td></tr>
            <tr><td>职务</td><td><asp:TextBox ID="txt_title" runat="server" /></td></tr>
            <tr><td>员工号</td><td><asp:TextBox ID="txt_staffcode" runat="server" /></td></tr>
            <tr><td>邮件</td><td><asp:TextBox ID="email" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ErrorMessage="邮件格式不对" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></td></tr>
            <tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
            <tr><td>传真</td><td><asp:TextBox ID="fax" runat="server" /></td></tr>
            <tr><td>手机</td><td><asp:TextBox ID="mobile" runat="server" /></td></tr>
            <tr><td>办公室</td><td><asp:TextBox ID="office" runat="server" /></td></tr>
            <tr><td>头像</td><td><img src="<%= avtor %>" alt="" height="60" /> <asp:TextBox ID="image_small" runat="server" /></td></tr>
            <tr><td>简介</td><td><asp:TextBox ID="txt_intro" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td></td><td><asp:CheckBox ID="cb_issec" runat="server" Text="秘书" /> <asp:CheckBox ID="cb_ismgr" runat="server" Text="经理" /> <asp:CheckBox ID="cb_isstaff" runat="server" Text="员工" /></td></tr>
        </table>
        <asp:Button ID="submit" runat="server" Text="保存" OnClick="submit_Click" />
    </form>
</body>
</html>
