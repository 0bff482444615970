<%@ WebHandler Language="C#" CodeBehind="getMenuJson.ashx.cs" Class="ZenvoTro.Kblog.Web.Admin.Services.GetMenu.getMenuJson" %>
