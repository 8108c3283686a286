<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Audio albums</title></head>
<body>
  <h1>Audio albums</h1>
  <% Html.RenderPartial("Album", "AUDIO"); %>
</body>
</html>
