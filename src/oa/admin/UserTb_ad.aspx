<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserTb_ad.aspx.cs" Inherits="oa.admin.UserTb_ad" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>同步AD用户</title></head>
<body>
    <form id="form1" runat="server">
        <h3>同步AD用户</h3>
        <p><asp:Button ID="tb_user" runat="server" Text="同步" OnClick="tb_user_Click" /> <asp:Label ID="lbl_result" runat="server" /></p>
    </form>
</body>
</html>
