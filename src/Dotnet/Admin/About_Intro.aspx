<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="About_Intro.aspx.cs" Inherits="Dotnet.Admin.About_Intro" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>关于</title></head>
<body>
    <h3>关于本系统</h3>
    <p>用户、部门与角色管理。</p>
</body>
</html>
