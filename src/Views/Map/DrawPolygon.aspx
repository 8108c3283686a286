<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Draw a polygon</title></head>
<body>
  <h1>Draw a polygon</h1>
</body>
</html>
