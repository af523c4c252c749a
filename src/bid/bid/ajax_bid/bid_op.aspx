<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="bid_op.aspx.cs" Inherits="bid.bid.ajax_bid.bid_op" %>
