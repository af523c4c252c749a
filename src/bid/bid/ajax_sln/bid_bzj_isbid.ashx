<%@ WebHandler Language="C#" CodeBehind="bid_bzj_isbid.ashx.cs" Class="bid.bid.ajax_sln.bid_bzj_isbid" %>
