<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="intro.aspx.cs" Inherits="bid.bid.intro" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>介绍</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lbl_cnt" runat="server" />
</form>
</body>
</html>
