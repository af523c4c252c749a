<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Auditing.aspx.cs" Inherits="bid.bid.Auditing" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>审批</title></head>
<body>
    <form id="form1" runat="server">
        <asp:RadioButtonList ID="ddl_auditstatus" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1" Selected="True">同意</asp:ListItem>
            <asp:ListItem Value="-1">拒绝</asp:ListItem>
        </asp:RadioButtonList>
        <p>意见：<asp:TextBox ID="txt_note" runat="server" TextMode="MultiLine" /></p>
        <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
