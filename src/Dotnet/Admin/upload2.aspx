<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Upload2.aspx.cs" Inherits="Dotnet.Admin.Upload2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>裁剪头像</title></head>
<body>
    <form id="cropForm" runat="server">
        <h3>裁剪头像</h3>
        <p><img id="orgin" src="<%= orginFile %>" alt="" /></p>
        <p>
            左上 x1 <input type="text" name="x1" value="0" size="4" /> y1 <input type="text" name="y1" value="0" size="4" />
            右下 x2 <input type="text" name="x2" value="<%= flashwidth %>" size="4" /> y2 <input type="text" name="y2" value="<%= flashheight %>" size="4" />
        </p>
        <asp:Label ID="imgsmall" runat="server" /> <asp:Label ID="imgbig" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="裁剪" OnClick="Button1_Click" />
    </form>
</body>
</html>
