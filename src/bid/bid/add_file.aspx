<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="add_file.aspx.cs" Inherits="bid.bid.add_file" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上传文件</title></head>
<body>
    <input type="hidden" id="pid" value="<%=id%>" /><input type="hidden" id="treeid" value="<%=treeid%>" />
</body>
</html>
