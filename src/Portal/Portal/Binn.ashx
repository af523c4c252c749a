<%@ WebHandler Language="C#" CodeBehind="Binn.ashx.cs" Class="Portal.Portal.Binn" %>
