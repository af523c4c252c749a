<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atta_remove.aspx.cs" Inherits="bid.bid.ajax_bid.atta_remove" %>
<form id="form1" runat="server"></form>
