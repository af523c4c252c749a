<%@ WebHandler Language="C#" CodeBehind="GanttData.ashx.cs" Class="bid.bid.ajax_sln.GanttData_ashx" %>
