<%@ Application Inherits="SyleNix.WebApi.WebApiApplication" Language="C#" %>
