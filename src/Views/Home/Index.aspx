<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>WELRINIX</title></head>
<body>
  <h1>WELRINIX</h1>
  <p><%: User.Identity.IsAuthenticated ? "Signed in as " + User.Identity.Name : "Not signed in" %></p>
  <ul>
    <li><a href="/Account/Login">Sign in</a> · <a href="/Account/Register">Register</a> · <a href="/Account/ForgetPassword">Forgotten password</a> · <a href="/Account/AccountInfo">Account</a> · <a href="/Account/Logout">Sign out</a></li>
    <li><a href="/Search/SearchResult">Search places</a></li>
    <li>Map: <a href="/Map/PositionSelector">Position</a> · <a href="/Map/MarkerControl">Markers</a> · <a href="/Map/DrawPath">Path</a> · <a href="/Map/DrawPolygon">Polygon</a> · <a href="/Map/DrawCircle">Circle</a> · <a href="/Map/TakePhoto">Take photo</a> · <a href="/Map/Settings">Settings</a></li>
    <li>Entries: <a href="/Entry/Notes">Notes</a> · <a href="/Entry/Photo">Photos</a> · <a href="/Entry/Film">Films</a> · <a href="/Entry/Audio">Audio</a> · <a href="/Entry/Video">Videos</a> · <a href="/Entry/Link">Links</a></li>
    <li><a href="/Notification/Index">Notifications</a></li>
  </ul>
</body>
</html>
