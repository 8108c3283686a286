<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
  <h1>Sign in</h1>
  <form method="post" action="/Account/LoginValidate">
    <p>E-mail <input type="text" name="username" /></p>
    <p>Password <input type="password" name="password" /></p>
    <p><label><input type="checkbox" name="savepassword" /> Remember me</label></p>
    <input type="submit" value="Sign in" />
  </form>
  <p><a href="/Account/Register">Register</a> · <a href="/Account/ForgetPassword">Forgotten password</a></p>
</body>
</html>
