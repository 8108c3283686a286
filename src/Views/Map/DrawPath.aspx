<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Draw a path</title></head>
<body>
  <h1>Draw a path</h1>
</body>
</html>
