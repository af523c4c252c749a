<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pop_project.aspx.cs" Inherits="bid.bid.pop_project" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>选择项目</title></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="txt_key" runat="server" />
<button type="button" onclick="load(1)">查询</button>
<table id="list"></table>
<script>
    function load(p) {
        var x = new XMLHttpRequest();
        x.open("GET", "pop_project.aspx?t=get&limit=20&page=" + p + "&key=" + encodeURIComponent(document.getElementById("txt_key").value));
        x.onload = function () {
            document.getElementById("list").innerHTML = JSON.parse(x.responseText).data.map(function (r) {
                return "<tr><td>" + r.id + "</td><td>" + r.projname + "</td><td>" + (r.realprice || "") + "</td></tr>";
            }).join("");
        };
        x.send();
    }
    load(1);
</script>
</form>
</body>
</html>
