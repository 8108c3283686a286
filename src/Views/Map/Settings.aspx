<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Map settings</title></head>
<body>
  <h1>Map settings</h1>
</body>
</html>
