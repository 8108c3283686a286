<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Notes</title></head>
<body>
  <h1>Notes</h1>
</body>
</html>
