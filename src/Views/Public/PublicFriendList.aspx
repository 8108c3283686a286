<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Friends</title></head>
<body>
  <h1>Friends</h1>
</body>
</html>
