<%@ WebHandler Language="C#" CodeBehind="delete_hard.ashx.cs" Class="bid.bid.ajax.delete_hard_ashx" %>
