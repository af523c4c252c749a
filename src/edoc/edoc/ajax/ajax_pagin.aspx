<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ajax_pagin.aspx.cs" Inherits="edoc.edoc.ajax.ajax_pagin" %>
