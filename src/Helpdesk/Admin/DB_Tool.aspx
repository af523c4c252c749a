<%@ Page Title="数据库工具" Language="C#" MasterPageFile="admin.Master" AutoEventWireup="true" CodeBehind="DB_Tool.aspx.cs" Inherits="Helpdesk.Admin.DB_Tool" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:Button ID="btn_clear" runat="server" Text="清空临时文件夹" OnClick="btn_clear_ext_Click" /></p>
    <p><asp:Button ID="btn_del" runat="server" Text="清空数据" OnClick="btn_del_ext_Click" /></p>
    <p><asp:Button ID="btn_back" runat="server" Text="备份数据库" OnClick="btn_back_ext_Click" /></p>
    <p><asp:Button ID="btn_install" runat="server" Text="安装数据库" OnClick="btn_install_ext_Click" /></p>
    <p>总是抄送：<asp:TextBox ID="txt_alwayto" runat="server" /> <asp:Button ID="btn_alwayto" runat="server" Text="保存" OnClick="btn_alwayto_Click" /></p>
    <p>删除 <asp:TextBox ID="txt_year" runat="server" /> 年前的预定 <asp:Button ID="btn_clear2" runat="server" Text="删除" OnClick="btn_clear2_Click" /></p>
</asp:Content>
