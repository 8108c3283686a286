<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Status markers</title></head>
<body>
  <h1>Status markers</h1>
</body>
</html>
