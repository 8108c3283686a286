<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Logo</title></head>
<body>
  <h1><%: ViewData["Name"] %></h1>
</body>
</html>
