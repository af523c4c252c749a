<%@ Page Language="C#" MasterPageFile="simple.Master" AutoEventWireup="true" CodeBehind="add_image.aspx.cs" Inherits="profile.profile.add_image" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>上传图片（jpg、jpeg、png、gif、bmp、tif）</h3>
    <p><asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p><asp:FileUpload ID="FileUpload2" runat="server" /></p>
    <p><asp:FileUpload ID="FileUpload3" runat="server" /></p>
    <p><asp:FileUpload ID="FileUpload4" runat="server" /></p>
    <p><asp:FileUpload ID="FileUpload5" runat="server" /></p>
    <asp:Button ID="Button1" runat="server" Text="上传" OnClick="btn_upload_Click" />
</asp:Content>
