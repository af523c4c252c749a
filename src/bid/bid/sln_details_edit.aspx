<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_details_edit.aspx.cs" Inherits="bid.bid.sln_details_edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>编辑项目概况</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="pnl" runat="server">
<p>bidcompany <asp:TextBox ID="bidcompany" runat="server" /></p>
<p>projmgrname <asp:TextBox ID="projmgrname" runat="server" /></p>
<p>builder <asp:TextBox ID="builder" runat="server" /></p>
<p>bidprice <asp:TextBox ID="bidprice" runat="server" /></p>
<p>remainprice <asp:TextBox ID="remainprice" runat="server" /></p>
<p>auditprice <asp:TextBox ID="auditprice" runat="server" /></p>
<p>dt_sstart <asp:TextBox ID="dt_sstart" runat="server" /></p>
<p>dt_send <asp:TextBox ID="dt_send" runat="server" /></p>
<p>dt_checkdate <asp:TextBox ID="dt_checkdate" runat="server" /></p>
<p>maintain <asp:TextBox ID="maintain" runat="server" /></p>
<p>slnnote <asp:TextBox ID="slnnote" runat="server" /></p>
</asp:Panel>
<asp:Button ID="btn_update" runat="server" Text="保存" OnClick="btn_update_Click" />
</form>
</body>
</html>
