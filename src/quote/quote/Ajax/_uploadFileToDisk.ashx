<%@ WebHandler Language="C#" CodeBehind="_uploadFileToDisk.ashx.cs" Class="quote.quote.Ajax._uploadFileToDisk" %>
