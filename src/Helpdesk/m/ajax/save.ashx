<%@ WebHandler Language="C#" CodeBehind="save.ashx.cs" Class="helpdesk.m.ajax.save" %>
