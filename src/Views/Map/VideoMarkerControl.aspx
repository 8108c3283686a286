<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Video markers</title></head>
<body>
  <h1>Video markers</h1>
</body>
</html>
