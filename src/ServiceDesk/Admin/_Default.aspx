<%@ Page Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="_Default.aspx.cs" Inherits="ServiceDesk.Admin._Default" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>版本：<asp:Label ID="lt_copyright" runat="server" /></p>
    <p>路径：<asp:Label ID="lb_path" runat="server" /></p>
    <p>公司名称：<asp:TextBox ID="txt_companyname" runat="server" /> <asp:Button ID="btn_companyname" runat="server" Text="保存" OnClick="btn_companyname_Click" /></p>
</asp:Content>
