<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/bid/bid.master" CodeBehind="contract_new.aspx.cs" Inherits="bid.bid.contract_new" %>
<asp:Content ContentPlaceHolderID="body" runat="server">
    <asp:Panel ID="pnl" runat="server" ClientIDMode="Static">
        <p>guid: <asp:TextBox ID="guid" runat="server" ClientIDMode="Static" /></p>
        <p>pid: <asp:TextBox ID="pid" runat="server" ClientIDMode="Static" /></p>
        <p>projname: <asp:TextBox ID="projname" runat="server" ClientIDMode="Static" /></p>
        <p>contract_name: <asp:TextBox ID="contract_name" runat="server" ClientIDMode="Static" /></p>
        <p>contract_code: <asp:TextBox ID="contract_code" runat="server" ClientIDMode="Static" /></p>
        <p>sign_dept: <asp:TextBox ID="sign_dept" runat="server" ClientIDMode="Static" /></p>
        <p>sign_date: <asp:TextBox ID="sign_date" runat="server" ClientIDMode="Static" /></p>
        <p>contract_expire: <asp:TextBox ID="contract_expire" runat="server" ClientIDMode="Static" /></p>
        <p>sign_company: <asp:TextBox ID="sign_company" runat="server" ClientIDMode="Static" /></p>
        <p>opname: <asp:TextBox ID="opname" runat="server" ClientIDMode="Static" /></p>
        <p>opuid: <asp:TextBox ID="opuid" runat="server" ClientIDMode="Static" /></p>
        <p>area: <asp:TextBox ID="area" runat="server" ClientIDMode="Static" /></p>
        <p>contract_money: <asp:TextBox ID="contract_money" runat="server" ClientIDMode="Static" /></p>
        <p>contract_types: <asp:TextBox ID="contract_types" runat="server" ClientIDMode="Static" /></p>
        <p>contract_prop: <asp:TextBox ID="contract_prop" runat="server" ClientIDMode="Static" /></p>
        <p>paystatus: <asp:TextBox ID="paystatus" runat="server" ClientIDMode="Static" /></p>
        <p>note: <asp:TextBox ID="note" runat="server" ClientIDMode="Static" TextMode="MultiLine" /></p>
        <p>合同类型：<asp:Literal ID="lt_contract_types2" runat="server" /></p>
        <p>合同性质：<asp:Literal ID="lt_contract_prop2" runat="server" /></p>
        <p>付款状态：<asp:Literal ID="lt_paystatus2" runat="server" /></p>
    </asp:Panel>
    <asp:PlaceHolder ID="ph_add" runat="server" Visible="false"><input type="button" value="保存" onclick="save('add')" /></asp:PlaceHolder>
    <asp:PlaceHolder ID="ph_edit" runat="server" Visible="false"><input type="button" value="保存修改" onclick="save('edit')" /></asp:PlaceHolder>
    <asp:PlaceHolder ID="ph_restore" runat="server" Visible="false"><a href="contract_detail.aspx?id=<%= HttpUtility.UrlEncode(id) %>">查看</a></asp:PlaceHolder>
    <script>
        document.querySelectorAll('#pnl input[type=radio]').forEach(function (r) {
            var box = document.getElementById(r.name.slice(0, -1));
            r.checked = r.value == box.value;
            r.onclick = function () { box.value = r.value; };
        });
        function save(t) {
            var o = {}, els = document.getElementById('pnl').querySelectorAll('input,textarea');
            for (var i = 0; i < els.length; i++) if (els[i].type != 'radio') o[els[i].name] = els[i].value;
            var x = new XMLHttpRequest();
            x.open('POST', 'ajax/Contract_Handler.ashx?t=' + t);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () { if (/^\d+$/.test(x.responseText)) location.href = 'contract_detail.aspx?id=' + x.responseText; else alert(x.responseText); };
            x.send('obj1=' + encodeURIComponent(JSON.stringify(o)) + '&id=<%= HttpUtility.JavaScriptStringEncode(id) %>');
        }
    </script>
</asp:Content>
