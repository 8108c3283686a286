<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Select a position</title></head>
<body>
  <h1>Select a position</h1>
  <form method="get" action="/Map/getListSuggestSysLocation">
    <p>X <input type="text" name="CoordX" value="0" /> Y <input type="text" name="CoordY" value="0" /> Z <input type="text" name="CoordZ" value="0" /></p>
    <input type="submit" value="Nearby places" />
    <input type="submit" value="My places nearby" formaction="/Map/getListSuggestMyLocation" />
  </form>
  <p><a href="/Map/getListTypeLocation">Location types</a></p>
  <form method="post" action="/Map/getMACCurrentAccessPoint"><input type="submit" value="Where am I (access point)" /></form>
</body>
</html>
