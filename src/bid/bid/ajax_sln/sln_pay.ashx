<%@ WebHandler Language="C#" CodeBehind="sln_pay.ashx.cs" Class="bid.bid.ajax_sln.sln_pay_ashx" %>
