<%@ WebHandler Language="C#" CodeBehind="Bid_Handler.ashx.cs" Class="bid.bid.ajax.Bid_Handler" %>
