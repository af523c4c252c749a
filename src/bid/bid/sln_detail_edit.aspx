<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_detail_edit.aspx.cs" Inherits="bid.bid.sln_detail_edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>编辑项目执行</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnl" runat="server">
<p>mycompany <asp:TextBox ID="mycompany" runat="server" /></p>
<p>projmgr <asp:TextBox ID="projmgr" runat="server" /></p>
<p>realmgr <asp:TextBox ID="realmgr" runat="server" /></p>
<p>builder <asp:TextBox ID="builder" runat="server" /></p>
<p>dt_sstart <asp:TextBox ID="dt_sstart" runat="server" /></p>
<p>dt_send <asp:TextBox ID="dt_send" runat="server" /></p>
<p>realprice <asp:TextBox ID="realprice" runat="server" /></p>
<p>auditprice <asp:TextBox ID="auditprice" runat="server" /></p>
<p>sdays <asp:TextBox ID="sdays" runat="server" /></p>
<p>dt_checkdate <asp:TextBox ID="dt_checkdate" runat="server" /></p>
<p>maintain <asp:TextBox ID="maintain" runat="server" /></p>
</asp:Panel>
<asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
</form>
</body>
</html>
