<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_status.aspx.cs" Inherits="bid.bid.ajax_sln.sln_status" %>
