<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="get_folder_and_file.aspx.cs" Inherits="edoc.edoc.ajax.get_folder_and_file" %>
