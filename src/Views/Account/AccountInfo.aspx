<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<SNFramework.Net.SNFramework.DomainServices.Account>" %>
<!DOCTYPE html>
<html>
<head><title>Account</title></head>
<body>
  <h1>Account</h1>
  <% if (Model == null) { %>
  <p><a href="/Account/Login">Sign in</a> first.</p>
  <% } else { %>
  <form method="post" action="/Account/AccountInfo">
    <p>First name <input type="text" name="firstname" value="<%: Model.FirstName %>" /></p>
    <p>Last name <input type="text" name="lastname" value="<%: Model.LastName %>" /></p>
    <p>Birth date <input type="date" name="birthday" value="<%: Model.BirthDate.HasValue ? Model.BirthDate.Value.ToString("yyyy-MM-dd") : "" %>" /></p>
    <p>E-mail <input type="text" name="email" value="<%: Model.Email %>" /></p>
    <input type="submit" value="Save" />
  </form>
  <h2>Change password</h2>
  <form method="post" action="/Account/ChangePassword">
    <p>Old password <input type="password" name="oldpassword" /></p>
    <p>New password <input type="password" name="newpassword" /></p>
    <input type="submit" value="Change" />
  </form>
  <% } %>
</body>
</html>
