<%@ WebHandler Language="C#" CodeBehind="save_fm.ashx.cs" Class="helpdesk.m.ajax.save_fm" %>
