<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Videos</title></head>
<body>
  <h1>Videos</h1>
</body>
</html>
