<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="docs.aspx.cs" Inherits="bid.bid.docs" %>
<!DOCTYPE html>
<html>
<head id="head1" runat="server"><meta charset="utf-8" /><title>文档</title></head>
<body>
<form id="form1" runat="server">
<h3>文档</h3>
<div id="files"></div>
<script>var use_pdf_preview = "<%= use_pdf_preview %>", use_pdf_preview_dwg = "<%= use_pdf_preview_dwg %>";</script>
</form>
</body>
</html>
