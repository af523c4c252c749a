<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_upload_file.aspx.cs" Inherits="edoc.edoc._upload_file" %>
