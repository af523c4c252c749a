<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="querydata.aspx.cs" Inherits="helpdesk.helpdesk.ajax.querydata" %>
<asp:ListView ID="lv_lists" runat="server">
    <LayoutTemplate><table><tr id="itemPlaceholder" runat="server" /></table></LayoutTemplate>
    <ItemTemplate>
        <tr class="<%# GetCss(Eval("auditstatus") + "", Eval("isbid") + "") %>">
            <td><%# Eval("Indexs") %></td><td><%# Eval("projname") %></td><td><%# Eval("projtypes") %></td><td><%# Eval("projarea") %></td>
            <td><%# Eval("maxmoney") %></td><td><%# Eval("bidbzjmoney") %></td><td><%# Eval("biddate", "{0:yyyy-MM-dd}") %></td><td><%# Eval("projmgrname") %></td>
        </tr>
    </ItemTemplate>
</asp:ListView>
