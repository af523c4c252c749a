<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Import_Data.aspx.cs" Inherits="Dotnet.Admin.Users_Import_Data" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导入数据</title></head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lbl_title" runat="server" /></h3>
        <asp:HiddenField ID="hf_tablename" runat="server" />
        <p>Excel 首行列名：用户名, 密码, 显示名, 员工号, 电话, 传真, 邮件, 职务, 部门, 私人手机, 性别, 公司组织, 自我简介</p>
        <p><asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <p><asp:CheckBox ID="cb_del" runat="server" Text="导入前清空原有用户" /></p>
        <asp:Button ID="Button1" runat="server" Text="导入" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="history.back(); return false;" />
    </form>
</body>
</html>
