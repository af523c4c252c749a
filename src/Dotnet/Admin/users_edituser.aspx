<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="users_edituser.aspx.cs" Inherits="Dotnet.Admin.Users_EditUser" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户资料</title>
<script>
function ResetImg(small, big) {
    document.getElementById('image_small').value = small;
    document.getElementById('image_big').value = big;
    document.getElementById('avtor').src = small;
}
</script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>用户资料 <a href="users_lists.aspx">返回列表</a></h3>
        <table>
            <tr><td>登录名</td><td><asp:TextBox ID="username" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="username" ErrorMessage="请输入登录名" /></td></tr>
            <asp:PlaceHolder ID="pl_pwd" runat="server">
            <tr><td>密码</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" /></td></tr>
            </asp:PlaceHolder>
            <tr><td>显示名</td><td><asp:TextBox ID="displayname" runat="server" /></td></tr>
            <tr><td>性别</td><td><asp:DropDownList ID="sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>部门</td><td><asp:TextBox ID="department" runat="server" /></td></tr>
            <tr><td>职务</td><td><asp:TextBox ID="title" runat="server" /></td></tr>
            <tr><td>员工号</td><td><asp:TextBox ID="staffcode" runat="server" /></td></tr>
            <tr><td>邮件</td><td><asp:TextBox ID="email" runat="server" /></td></tr>
            <tr><td>电话</td><td><asp:TextBox ID="tel" runat="server" /></td></tr>
            <tr><td>传真</td><td><asp:TextBox ID="fax" runat="server" /></td></tr>
            <tr><td>手机</td><td><asp:TextBox ID="mobile" runat="server" /></td></tr>
            <tr><td>办公室</td><td><asp:TextBox ID="office" runat="server" /></td></tr>
            <tr><td>头像</td><td><img id="avtor" src="" alt="" height="60" />
                <asp:TextBox ID="image_small" runat="server" /> <asp:TextBox ID="image_big" runat="server" />
                <a href="upload.aspx" onclick="window.open('upload.aspx', 'upload', 'width=700,height=600'); return false;">上传头像</a></td></tr>
            <tr><td>简介</td><td><asp:TextBox ID="intro" runat="server" TextMode="MultiLine" /></td></tr>
            <tr><td></td><td><asp:CheckBox ID="issec" runat="server" Text="秘书" /> <asp:CheckBox ID="ismgr" runat="server" Text="经理" /> <asp:CheckBox ID="isstaff" runat="server" Text="员工" /></td></tr>
        </table>
        <asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" />
        <asp:Button ID="update" runat="server" Text="更新" OnClick="update_Click" />
        <asp:Button ID="del" runat="server" Text="删除" OnClick="del_Click" CausesValidation="false" OnClientClick="return confirm('确定删除吗？');" />
    </form>
</body>
</html>
