<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Draw a circle</title></head>
<body>
  <h1>Draw a circle</h1>
</body>
</html>
