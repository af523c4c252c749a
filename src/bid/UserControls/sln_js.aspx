<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_js.aspx.cs" Inherits="bid.UserControls.sln_js" ContentType="text/javascript" %>
var sln_index = "<%= index %>", sln_pid = "<%= pid %>";
