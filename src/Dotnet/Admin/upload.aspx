<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="upload.aspx.Save.cs" Inherits="Dotnet.Admin.Upload" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上传头像</title></head>
<body>
    <form id="form1" runat="server">
        <h3>上传头像图片</h3>
        <asp:FileUpload ID="f" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
    </form>
</body>
</html>
