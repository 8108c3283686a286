<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Take a photo, video or note</title></head>
<body>
  <h1>Take a photo, video or note</h1>
</body>
</html>
