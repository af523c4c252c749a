<%@ WebHandler Language="C#" CodeBehind="lay_upload.ashx.cs" Class="bid.bid.lay_upload" %>
