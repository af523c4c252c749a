<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="bid_status_change.aspx.cs" Inherits="bid.bid.bid_status_change" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <p><asp:DropDownList ID="ddl_bidstatus" runat="server"><asp:ListItem>开标中</asp:ListItem><asp:ListItem>已中标</asp:ListItem><asp:ListItem>未中标</asp:ListItem><asp:ListItem>项目取消</asp:ListItem></asp:DropDownList></p>
    <p>未中标原因：<asp:TextBox ID="txt_reason" runat="server" ClientIDMode="Static" /> <%=reason%></p>
    <p>中标单位：<asp:TextBox ID="txt_unbidcompany" runat="server" /></p>
    <asp:Button ID="btn_save" runat="server" Text="保存" OnClick="btn_save_Click" />
    <script>function closedept(a) { document.getElementById("txt_reason").value = a.innerText; }</script>
</asp:Content>
