<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_lists.aspx.cs" Inherits="bid.bid.sln_lists" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>项目列表</title></head>
<body>
<form id="form1" runat="server">
<p>类型 <asp:DropDownList ID="projtypes" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
项目名称 <input id="projname" />
<label><input type="checkbox" class="flag" value="is_bid_doc_get" />is_bid_doc_get</label>
<label><input type="checkbox" class="flag" value="is_agree_money_return" />is_agree_money_return</label>
<label><input type="checkbox" class="flag" value="is_bid_edoc_get" />is_bid_edoc_get</label>
<label><input type="checkbox" class="flag" value="is_contract_get" />is_contract_get</label>
<label><input type="checkbox" class="flag" value="is_jgpic_get" />is_jgpic_get</label>
<label><input type="checkbox" class="flag" value="is_jgdoc_get" />is_jgdoc_get</label>
<label><input type="checkbox" class="flag" value="is_jgmoney_finished" />is_jgmoney_finished</label>
<label><input type="checkbox" class="flag" value="is_audit_doc_get" />is_audit_doc_get</label>
<button type="button" onclick="load()">查询</button></p>
<table id="list"></table>
<script>
    function load() {
        var q = "&projtypes=" + encodeURIComponent(document.getElementById("projtypes").value) + "&projname=" + encodeURIComponent(document.getElementById("projname").value);
        [].forEach.call(document.querySelectorAll(".flag:checked"), function (c) { q += "&" + c.value + "=1"; });
        var x = new XMLHttpRequest();
        x.open("GET", "sln_lists.aspx?t=getdata&page=1&limit=50&field=id&order=desc" + q);
        x.onload = function () {
            document.getElementById("list").innerHTML = JSON.parse(x.responseText).data.map(function (r) {
                return "<tr><td><a href='sln_details.aspx?pid=" + r.id + "'>" + r.projname + "</a></td><td>" + (r.projtypes || "") + "</td><td>" + (r.projmgrname || "") + "</td><td>" + (r.bidprice || "") + "</td></tr>";
            }).join("");
        };
        x.send();
    }
    load();
</script>
</form>
</body>
</html>
