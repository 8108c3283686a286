<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Audio markers</title></head>
<body>
  <h1>Audio markers</h1>
</body>
</html>
