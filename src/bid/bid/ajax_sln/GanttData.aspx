<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GanttData.aspx.cs" Inherits="bid.bid.ajax_sln.GanttData" %>
