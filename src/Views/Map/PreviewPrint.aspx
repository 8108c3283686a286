<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Print preview</title></head>
<body>
  <img src="<%: ViewData["src"] %>" alt="map" />
  <p>Path length: <%: ViewData["path"] %></p>
</body>
</html>
