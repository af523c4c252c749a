<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderItem.aspx.cs" Inherits="bid.bid.OrderItem" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>排序</title></head>
<body>
    <ul id="items">
        <asp:Repeater ID="rpt_item" runat="server"><ItemTemplate><li data-id="<%# Eval("id") %>"><%# Eval("name") %> <button type="button" onclick="up(this)">上移</button></li></ItemTemplate></asp:Repeater>
    </ul>
    <button type="button" onclick="saveOrder()">保存排序</button>
    <script>
        function up(b) { var li = b.parentNode, p = li.previousElementSibling; if (p) li.parentNode.insertBefore(li, p); }
        function saveOrder() {
            var ids = '', indexs = '', lis = document.querySelectorAll('#items li');
            for (var i = 0; i < lis.length; i++) { ids += lis[i].getAttribute('data-id') + ';'; indexs += i + ';'; }
            var x = new XMLHttpRequest();
            x.open('GET', 'OrderItem.aspx?t=updateslnorder&ids=' + ids + '&indexs=' + indexs, false);
            x.send();
            location.reload();
        }
    </script>
</body>
</html>
