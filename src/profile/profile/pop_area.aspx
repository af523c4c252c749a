<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pop_area.aspx.cs" Inherits="profile.profile.Pop_Area" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择区域</title></head>
<body>
    <h3>选择区域</h3>
    <ul>
        <li>华东</li>
        <li>华南</li>
        <li>华北</li>
        <li>西部</li>
    </ul>
</body>
</html>
