<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="setProjStatus.aspx.cs" Inherits="bid.bid.ajax.setProjStatus" %>
