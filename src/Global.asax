<%@ Application Codebehind="Global.asax.cs" Inherits="WELRINIX.MvcApplication" Language="C#" %>
