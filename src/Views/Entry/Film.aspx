<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Video albums</title></head>
<body>
  <h1>Video albums</h1>
  <% Html.RenderPartial("Album", "VIDEO"); %>
</body>
</html>
