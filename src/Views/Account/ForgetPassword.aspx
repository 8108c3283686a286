<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Forgotten password</title></head>
<body>
  <h1>Forgotten password</h1>
  <form method="post" action="/Account/ForgetPassword">
    <p>E-mail <input type="text" name="email" /></p>
    <input type="submit" value="Mail me a new password" />
  </form>
</body>
</html>
