<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_detail_intro.edit.aspx.cs" Inherits="bid.bid.sln_detail_intro_edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>项目介绍</title></head>
<body>
<form id="form1" runat="server">
<textarea id="note" rows="10" cols="80"><%= HttpUtility.HtmlEncode(_note) %></textarea>
<button type="button" onclick="save()">保存</button>
<script>
    function save() {
        var x = new XMLHttpRequest();
        x.open("POST", "sln_detail_intro.edit.aspx?t=updatecontent&pid=<%= pid %>");
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { alert("保存成功"); };
        x.send("note=" + encodeURIComponent(encodeURIComponent(document.getElementById("note").value)));
    }
</script>
</form>
</body>
</html>
