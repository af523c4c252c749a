<%@ WebHandler Language="C#" CodeBehind="Contract_Handler.ashx.cs" Class="bid.bid.ajax.Contract_Handler" %>
