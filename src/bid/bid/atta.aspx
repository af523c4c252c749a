<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atta.aspx.cs" Inherits="bid.bid.atta" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>附件</title></head>
<body>
    <form id="form1" runat="server"><asp:Label ID="lbl_atta" runat="server" /></form>
</body>
</html>
