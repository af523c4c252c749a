<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="querydata_paging.aspx.cs" Inherits="helpdesk.helpdesk.ajax.querydata_paging" %>
<asp:Label ID="lbl_page" runat="server" />
