<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="addattach.aspx.cs" Inherits="bid.bid.addattach" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>上传附件</title></head>
<body>
    <form id="form1" runat="server">
        <asp:FileUpload ID="f" runat="server" /> <asp:Button ID="btn_upload" runat="server" Text="上传" OnClick="btn_upload_Click" />
    </form>
</body>
</html>
