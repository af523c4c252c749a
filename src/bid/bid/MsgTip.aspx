<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MsgTip.aspx.cs" Inherits="bid.bid.MsgTip" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>提醒</title><style>.r { color: red; }</style></head>
<body>
    <p>15天内报名：<asp:Label ID="lbl_baoming" runat="server" /></p>
    <p>15天内开标：<asp:Label ID="lbl_bid" runat="server" /></p>
    <p>7天内已开标未中：<asp:Label ID="lbl_passed" runat="server" /></p>
    <p><a href="MsgTip.aspx?refresh=1">刷新</a></p>
</body>
</html>
