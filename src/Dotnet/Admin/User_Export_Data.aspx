<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="user_export_data.aspx.Export.cs" Inherits="Dotnet.Admin.User_Export_Data" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导出数据</title></head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lbl_title" runat="server" /></h3>
        <asp:HiddenField ID="hf_sql" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="导出Excel" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="history.back(); return false;" />
    </form>
</body>
</html>
