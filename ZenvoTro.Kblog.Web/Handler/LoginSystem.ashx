<%@ WebHandler Language="C#" CodeBehind="LoginSystem.ashx.cs" Class="ZenvoTro.Kblog.Web.Handler.LoginSystem" %>
