<%@ Page Language="C#" MasterPageFile="simple.Master" Inherits="System.Web.UI.Page" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>方案图片</h3>
    <asp:Repeater ID="rpt_images" runat="server" DataSourceID="sds_images">
        <ItemTemplate><a href="<%# Eval("imgurl") %>" target="_blank"><img src="<%# Eval("imgurl") %>" width="160" alt="" /></a></ItemTemplate>
    </asp:Repeater>
    <asp:SqlDataSource ID="sds_images" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>"
        SelectCommand="select id, imgurl from sln_images where pid=@pid order by id">
        <SelectParameters><asp:QueryStringParameter Name="pid" QueryStringField="pid" Type="Int32" /></SelectParameters>
    </asp:SqlDataSource>
    <iframe src="add_image.aspx?pid=<%= HttpUtility.UrlEncode(Request.QueryString["pid"]) %>" width="100%" height="320" frameborder="0"></iframe>
</asp:Content>
