<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_order.aspx.cs" Inherits="bid.bid.ajax_sln.sln_order" %>
