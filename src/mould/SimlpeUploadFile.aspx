<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SimlpeUploadFile.aspx.cs" Inherits="SimlpeUploadFile" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>上传文件</title></head>
<body>
    <form id="form1" runat="server">
        <p>文件：<asp:FileUpload ID="f" runat="server" /></p>
        <p>显示名：<asp:TextBox ID="TextBox1" runat="server" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>
