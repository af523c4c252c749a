<%@ Page Language="C#" MasterPageFile="Admin.Master" AutoEventWireup="true" CodeBehind="UserLists.aspx.cs" Inherits="ServiceDesk.Admin.UserLists" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="pn1" runat="server"><ContentTemplate>
        编号：<asp:TextBox ID="txt_id" runat="server" /> 用户名：<asp:TextBox ID="txt_username" runat="server" />
        邮件：<asp:TextBox ID="txt_email" runat="server" /> 电话：<asp:TextBox ID="txt_tel" runat="server" />
        部门：<asp:DropDownList ID="ddl_dept" runat="server" />
        <asp:Button ID="lb_search" runat="server" Text="查询" /> 共 <asp:Label ID="lbl_total" runat="server" /> 人
        <asp:Button ID="btn_del" runat="server" Text="删除选中" OnClick="btn_del_Click" /> <a href="UserEditUser.aspx">添加用户</a>
    </ContentTemplate></asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <asp:ListView ID="lv_lists" runat="server" DataSourceID="SqlDataSource1">
            <LayoutTemplate><table><tr id="itemPlaceholder" runat="server" /></table>
                <asp:DataPager ID="DataPager1" runat="server"><Fields><asp:NumericPagerField /></Fields></asp:DataPager></LayoutTemplate>
            <ItemTemplate><tr><td><input type="checkbox" name="hf_ids" value="<%# Eval("uid") %>" /></td><td><%# Eval("uid") %></td>
                <td><a href="UserEditUser.aspx?id=<%# Eval("uid") %>"><%# Eval("username") %></a></td><td><%# Eval("displayname") %></td>
                <td><%# Eval("email") %></td><td><%# Eval("tel") %></td><td><%# Eval("department") %></td>
                <td><a href="#" onclick="fetch('UserLists.aspx?t=setisenable&uid=<%# Eval("uid") %>&isenable=<%# Eval("isenable").ToString() == "1" ? 0 : 1 %>').then(function () { location.reload(); }); return false;"><%# Eval("isenable").ToString() == "1" ? "启用" : "禁用" %></a></td></tr></ItemTemplate>
        </asp:ListView>
    </ContentTemplate></asp:UpdatePanel>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:connectionString %>" OnSelected="SqlDataSource1_Selected"
        SelectCommand="select uid, username, displayname, email, tel, department, isenable from users_users where (@id='' or uid like @id) and (@username='' or username like '%'+@username+'%') and (@email='' or email like '%'+@email+'%') and (@tel='' or tel like '%'+@tel+'%') and (@dept='' or department=@dept) order by uid desc">
        <SelectParameters>
            <asp:ControlParameter Name="id" ControlID="txt_id" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="username" ControlID="txt_username" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="email" ControlID="txt_email" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="tel" ControlID="txt_tel" PropertyName="Text" ConvertEmptyStringToNull="false" />
            <asp:ControlParameter Name="dept" ControlID="ddl_dept" PropertyName="SelectedValue" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:SqlDataSource>
</asp:Content>
