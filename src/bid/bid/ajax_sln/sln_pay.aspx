<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sln_pay.aspx.cs" Inherits="bid.bid.ajax_sln.sln_pay" %>
