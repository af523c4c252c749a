<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="update_bid.aspx.cs" Inherits="bid.bid.quick_query.update_bid" %>
