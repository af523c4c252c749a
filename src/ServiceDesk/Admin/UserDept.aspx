<%@ Page Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="UserDept.aspx.cs" Inherits="ServiceDesk.Admin.UserDept" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="pnl1" runat="server"><ContentTemplate>
        部门：<asp:TextBox ID="txt_catname" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_catname" ErrorMessage="请输入部门名称" ValidationGroup="add" />
        排序：<asp:TextBox ID="txt_orderid" runat="server" />
        <asp:Button ID="btn_save" runat="server" Text="添加" OnClick="btn_save_Click" ValidationGroup="add" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="pnl2" runat="server"><ContentTemplate>
        <asp:ListView ID="lv_lists" runat="server" DataSourceID="sds">
            <LayoutTemplate><table><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
            <ItemTemplate><tr><td><input type="checkbox" name="hf_ids" value="<%# Eval("id") %>" /><asp:HiddenField ID="hf_id" runat="server" Value='<%# Eval("id") %>' /></td>
                <td><%# Eval("catname") %></td><td><asp:TextBox ID="txt_orderid" runat="server" Text='<%# Eval("orderid") %>' /></td></tr></ItemTemplate>
        </asp:ListView>
        <asp:Button ID="btn_del" runat="server" Text="删除选中" OnClick="btn_del_Click" />
        <asp:LinkButton ID="lb_update_order" runat="server" Text="保存排序" OnClick="lb_update_order_Click" />
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="sds" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" SelectCommand="select id, catname, orderid from users_dept order by orderid, id" />
</asp:Content>
