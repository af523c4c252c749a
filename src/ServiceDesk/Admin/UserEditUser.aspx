<%@ Page Language="C#" MasterPageFile="Basic.Master" AutoEventWireup="true" CodeBehind="UserEditUser.aspx.cs" Inherits="ServiceDesk.Admin.UserEditUser" %>
<asp:Content ContentPlaceHolderID="head" runat="server"><script>function ResetImg(s, b) { document.getElementById('img_small').src = s; }</script></asp:Content>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p>用户名：<asp:TextBox ID="username" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="username" ErrorMessage="请输入用户名" /></p>
    <asp:PlaceHolder ID="pl_pwd" runat="server"><p>密码：<asp:TextBox ID="password" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" /></p></asp:PlaceHolder>
    <p>头像：<asp:TextBox ID="image_small" runat="server" /><img id="img_small" alt="" /></p>
    <p>显示名：<asp:TextBox ID="displayname" runat="server" /> 邮件：<asp:TextBox ID="email" runat="server" /> 部门：<asp:TextBox ID="department" runat="server" /></p>
    <p>电话：<asp:TextBox ID="tel" runat="server" /> 传真：<asp:TextBox ID="fax" runat="server" /> 手机：<asp:TextBox ID="mobile" runat="server" /></p>
    <p>办公室：<asp:TextBox ID="office" runat="server" /> 职务：<asp:TextBox ID="title" runat="server" /> 员工号：<asp:TextBox ID="staffcode" runat="server" /></p>
    <p>性别：<asp:DropDownList ID="sex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></p>
    <p>简介：<asp:TextBox ID="intro" runat="server" TextMode="MultiLine" /></p>
    <p><input type="checkbox" id="cb_notice" runat="server" />邮件通知用户</p>
    <p><asp:Button ID="add" runat="server" Text="添加" OnClick="add_Click" /><asp:Button ID="update" runat="server" Text="保存" OnClick="update_Click" />
        <asp:Button ID="del" runat="server" Text="删除" OnClick="del_Click" CausesValidation="false" /></p>
</asp:Content>
