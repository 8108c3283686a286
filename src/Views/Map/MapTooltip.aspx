<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Map tooltip</title></head>
<body>
  <h1>Map tooltip</h1>
</body>
</html>
