<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Photo albums</title></head>
<body>
  <h1>Photo albums</h1>
</body>
</html>
