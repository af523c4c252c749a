<%@ Page Title="付款" Language="C#" MasterPageFile="~/bid/bid.master" AutoEventWireup="true" CodeBehind="pay_new.aspx.cs" Inherits="bid.bid.pay_new" ClientIDMode="Static" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
<asp:Panel ID="pnl" runat="server">
<p>guid <asp:TextBox ID="guid" runat="server" /></p>
<p>pid <asp:TextBox ID="pid" runat="server" /></p>
<p>projname <asp:TextBox ID="projname" runat="server" /></p>
<p>accountinfo <asp:TextBox ID="accountinfo" runat="server" /></p>
<p>invoicemoney <asp:TextBox ID="invoicemoney" runat="server" /></p>
<p>realmoney <asp:TextBox ID="realmoney" runat="server" /></p>
<p>paydate <asp:TextBox ID="paydate" runat="server" /></p>
<p>paypurpose <asp:TextBox ID="paypurpose" runat="server" /></p>
<p>per3 <asp:TextBox ID="per3" runat="server" /></p>
<p>area <asp:TextBox ID="area" runat="server" /></p>
<p>opname <asp:TextBox ID="opname" runat="server" /></p>
<p>opuid <asp:TextBox ID="opuid" runat="server" /></p>
<p>note <asp:TextBox ID="note" runat="server" /></p>
</asp:Panel>
<p><asp:Literal ID="lt_paypurpose2" runat="server" /></p>
<asp:PlaceHolder ID="ph_add" runat="server" Visible="false"><button type="button" onclick="save('add')">保存</button></asp:PlaceHolder>
<asp:PlaceHolder ID="ph_edit" runat="server" Visible="false"><button type="button" onclick="save('edit')">保存修改</button></asp:PlaceHolder>
<asp:PlaceHolder ID="ph_restore" runat="server" Visible="false"><script>[].forEach.call(document.getElementsByName("paypurpose2"), function (r) { r.checked = r.value == document.getElementById("paypurpose").value; });</script></asp:PlaceHolder>
<script>
    function save(t) {
        var r = document.querySelector("input[name=paypurpose2]:checked");
        if (r) document.getElementById("paypurpose").value = r.value;
        var o = {};
        [].forEach.call(document.querySelectorAll("#pnl input"), function (e) { o[e.name] = e.value; });
        var f = new FormData();
        f.append("obj1", JSON.stringify(o));
        f.append("id", "<%= id %>");
        var x = new XMLHttpRequest();
        x.open("POST", "ajax/Pay_Handler.ashx?t=" + t);
        x.onload = function () { alert(x.responseText); };
        x.send(f);
    }
</script>
</asp:Content>
