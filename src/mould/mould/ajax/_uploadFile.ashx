<%@ WebHandler Language="C#" CodeBehind="_uploadFile.ashx.cs" Class="mould.mould.ajax._uploadFile" %>
