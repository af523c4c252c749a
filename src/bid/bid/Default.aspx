<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="bid.bid.Default" %>
<%@ Register Assembly="Suite" Namespace="EeekSoft.Web" TagPrefix="ew" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>投标管理</title></head>
<body>
    <p><asp:Literal ID="lt_name" runat="server" /><%= HttpUtility.HtmlEncode(username) %></p>
    <ul>
        <li><a href="MsgTip.aspx">提醒</a><asp:Label ID="lbl_count" runat="server" /></li>
        <li><a href="Bid_New.aspx">新建投标</a></li>
        <li><a href="BidList.aspx">投标项目</a></li>
        <li><a href="AuditingList.aspx">我的审批</a></li>
        <li><a href="BidMgr.aspx">投标管理</a></li>
        <li><a href="BidProcessLog.aspx">投标进度</a></li>
        <li><a href="Rpt_bid.aspx">投标统计</a></li>
        <asp:PlaceHolder ID="ph_admin" runat="server" Visible="false"><li><a href="Bid_Para.aspx">参数设置</a></li><li><a href="../admin/Default_admin.aspx">系统管理</a></li></asp:PlaceHolder>
    </ul>
    <asp:PlaceHolder ID="ph_tip" runat="server" />
    <ew:PopupWin ID="popupWin" runat="server" />
</body>
</html>
