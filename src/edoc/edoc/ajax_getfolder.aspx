<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_getfolder.aspx.cs" Inherits="edoc.edoc.ajax_getfolder" %>
