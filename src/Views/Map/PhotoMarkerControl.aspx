<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Photo markers</title></head>
<body>
  <h1>Photo markers</h1>
</body>
</html>
