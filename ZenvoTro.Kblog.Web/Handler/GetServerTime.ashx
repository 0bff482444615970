<%@ WebHandler Language="C#" CodeBehind="GetServerTime.ashx.cs" Class="ZenvoTro.Kblog.Web.Handler.GetServerTime" %>
