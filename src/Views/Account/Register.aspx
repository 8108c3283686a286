<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Register</title></head>
<body>
  <h1>Register</h1>
  <form method="post" action="/Account/Register">
    <p>E-mail <input type="text" name="Email" /></p>
    <p>Password <input type="password" name="Password" /></p>
    <p>First name <input type="text" name="FirstName" /></p>
    <p>Last name <input type="text" name="LastName" /></p>
    <p>Birth date <input type="date" name="BirthDate" /></p>
    <input type="submit" value="Register" />
  </form>
</body>
</html>
