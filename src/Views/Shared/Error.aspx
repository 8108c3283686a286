<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>WELRINIX</title></head>
<body>
  <p><%: ViewData["Message"] ?? "Sorry, an error occurred while processing your request." %></p>
  <p><a href="/">Home</a></p>
</body>
</html>
