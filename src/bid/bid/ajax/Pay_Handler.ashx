<%@ WebHandler Language="C#" CodeBehind="Pay_Handler.ashx.cs" Class="bid.bid.ajax.Pay_Handler" %>
