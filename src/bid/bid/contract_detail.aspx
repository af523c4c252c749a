<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="contract_detail.aspx.cs" Inherits="bid.bid.contract_detail" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <asp:Panel ID="pnl_rotate" runat="server">
        <p>guid: <asp:Label ID="guid" runat="server" ClientIDMode="Static" /></p>
        <p>projname: <asp:Label ID="projname" runat="server" ClientIDMode="Static" /></p>
        <p>pid: <asp:Label ID="pid" runat="server" ClientIDMode="Static" /></p>
        <p>contract_types: <asp:Label ID="contract_types" runat="server" ClientIDMode="Static" /></p>
        <p>sign_company: <asp:Label ID="sign_company" runat="server" ClientIDMode="Static" /></p>
        <p>contract_name: <asp:Label ID="contract_name" runat="server" ClientIDMode="Static" /></p>
        <p>contract_code: <asp:Label ID="contract_code" runat="server" ClientIDMode="Static" /></p>
        <p>contract_prop: <asp:Label ID="contract_prop" runat="server" ClientIDMode="Static" /></p>
        <p>opname: <asp:Label ID="opname" runat="server" ClientIDMode="Static" /></p>
        <p>contract_money: <asp:Label ID="contract_money" runat="server" ClientIDMode="Static" /></p>
        <p>paystatus: <asp:Label ID="paystatus" runat="server" ClientIDMode="Static" /></p>
        <p>sign_date: <asp:Label ID="sign_date" runat="server" ClientIDMode="Static" /></p>
        <p>contract_expire: <asp:Label ID="contract_expire" runat="server" ClientIDMode="Static" /></p>
        <p>note: <asp:Label ID="note" runat="server" ClientIDMode="Static" /></p>
    </asp:Panel>
</asp:Content>
