<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="bid_detail.aspx.cs" Inherits="bid.bid.bid_detail" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <asp:Panel ID="pnl_rotate" runat="server">
        <p>guid: <asp:Label ID="guid" runat="server" ClientIDMode="Static" /></p>
        <p>projcode: <asp:Label ID="projcode" runat="server" ClientIDMode="Static" /></p>
        <p>projname: <asp:Label ID="projname" runat="server" ClientIDMode="Static" /></p>
        <p>fm: <asp:Label ID="fm" runat="server" ClientIDMode="Static" /></p>
        <p>budget: <asp:Label ID="budget" runat="server" ClientIDMode="Static" /></p>
        <p>bzjmoney: <asp:Label ID="bzjmoney" runat="server" ClientIDMode="Static" /></p>
        <p>days: <asp:Label ID="days" runat="server" ClientIDMode="Static" /></p>
        <p>km: <asp:Label ID="km" runat="server" ClientIDMode="Static" /></p>
        <p>projtypes: <asp:Label ID="projtypes" runat="server" ClientIDMode="Static" /></p>
        <p>bidmethod: <asp:Label ID="bidmethod" runat="server" ClientIDMode="Static" /></p>
        <p>city: <asp:Label ID="city" runat="server" ClientIDMode="Static" /></p>
        <p>stepname: <asp:Label ID="stepname" runat="server" ClientIDMode="Static" /></p>
        <p>bidarealimit: <asp:Label ID="bidarealimit" runat="server" ClientIDMode="Static" /></p>
        <p>dt_startdate: <asp:Label ID="dt_startdate" runat="server" ClientIDMode="Static" /></p>
        <p>dt_enddate: <asp:Label ID="dt_enddate" runat="server" ClientIDMode="Static" /></p>
        <p>address: <asp:Label ID="address" runat="server" ClientIDMode="Static" /></p>
        <p>bidstatus: <asp:Label ID="bidstatus" runat="server" ClientIDMode="Static" /></p>
        <p>unbidreason: <asp:Label ID="unbidreason" runat="server" ClientIDMode="Static" /></p>
        <p>bidcompany: <asp:Label ID="bidcompany" runat="server" ClientIDMode="Static" /></p>
        <p>pcontactname: <asp:Label ID="pcontactname" runat="server" ClientIDMode="Static" /></p>
        <p>pcontacttel: <asp:Label ID="pcontacttel" runat="server" ClientIDMode="Static" /></p>
        <p>pcontactemail: <asp:Label ID="pcontactemail" runat="server" ClientIDMode="Static" /></p>
        <p>dt_biddate: <asp:Label ID="dt_biddate" runat="server" ClientIDMode="Static" /></p>
        <p>bidplace: <asp:Label ID="bidplace" runat="server" ClientIDMode="Static" /></p>
        <p>companycer: <asp:Label ID="companycer" runat="server" ClientIDMode="Static" /></p>
        <p>projmgrcer: <asp:Label ID="projmgrcer" runat="server" ClientIDMode="Static" /></p>
        <p>mycompany: <asp:Label ID="mycompany" runat="server" ClientIDMode="Static" /></p>
        <p>projmgr: <asp:Label ID="projmgr" runat="server" ClientIDMode="Static" /></p>
        <p>projmgrtitle: <asp:Label ID="projmgrtitle" runat="server" ClientIDMode="Static" /></p>
        <p>area: <asp:Label ID="area" runat="server" ClientIDMode="Static" /></p>
        <p>is_bzj_give: <asp:Label ID="is_bzj_give" runat="server" ClientIDMode="Static" /></p>
        <p>givenmoney: <asp:Label ID="givenmoney" runat="server" ClientIDMode="Static" /></p>
        <p>is_bzj_return: <asp:Label ID="is_bzj_return" runat="server" ClientIDMode="Static" /></p>
        <p>returnmoney: <asp:Label ID="returnmoney" runat="server" ClientIDMode="Static" /></p>
    </asp:Panel>
    <table id="log"><asp:Repeater ID="rpt_log" runat="server"><ItemTemplate><tr><td><%# Eval("date", "{0:yyyy-MM-dd}") %></td><td><%# Eval("procstep") %></td><td><%# Eval("result") %></td><td><%# Eval("note") %></td><td><%# Eval("procusername") %></td><td><%# Eval("opname") %></td><td><%# Eval("opdate", "{0:yyyy-MM-dd HH:mm}") %></td><td><%# Eval("per") %></td><td><a href="bid_detail.aspx?t=removelog&id=<%# Eval("id") %>">删除</a></td></tr></ItemTemplate></asp:Repeater></table>
</asp:Content>
