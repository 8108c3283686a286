<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Links</title></head>
<body>
  <h1>Links</h1>
</body>
</html>
