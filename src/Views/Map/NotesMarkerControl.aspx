<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Note markers</title></head>
<body>
  <h1>Note markers</h1>
</body>
</html>
