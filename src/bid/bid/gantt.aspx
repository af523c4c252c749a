<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="gantt.aspx.cs" Inherits="bid.bid.gantt" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>甘特图</title></head>
<body>
<form id="form1" runat="server">
<h3>甘特图</h3>
<div id="gantt"></div>
</form>
</body>
</html>
