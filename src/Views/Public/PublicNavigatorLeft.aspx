<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Avatar</title></head>
<body>
  <img src="<%: ViewData["urlAvatarMember"] %>" alt="avatar" />
</body>
</html>
