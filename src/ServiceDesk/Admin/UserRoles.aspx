<%@ Page Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="UserRoles.aspx.cs" Inherits="ServiceDesk.Admin.UserRoles" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="pnl1" runat="server"><ContentTemplate>
        角色名：<asp:TextBox ID="txt_catname" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_catname" ErrorMessage="请输入角色名" ValidationGroup="add" />
        类型：<asp:TextBox ID="txt_roletype" runat="server" />
        <asp:Button ID="btn_save" runat="server" Text="添加" OnClick="btn_save_Click" ValidationGroup="add" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="pnl2" runat="server"><ContentTemplate>
        <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds">
            <LayoutTemplate><table><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
            <ItemTemplate><tr><td><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /></td><td><%# Eval("rolename") %></td><td><%# Eval("roletype") %></td></tr></ItemTemplate>
        </asp:ListView>
        <asp:Button ID="btn_del" runat="server" Text="删除选中" OnClick="btn_del_Click" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select id, rolename, roletype from users_roles order by id" />
</asp:Content>
