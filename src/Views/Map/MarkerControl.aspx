<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Markers</title></head>
<body>
  <h1>Markers</h1>
  <form method="post" action="/Map/LoadMakerWithRangeAndFilter">
    <p>From X <input type="text" name="minCoordX" value="-90" /> Y <input type="text" name="minCoordY" value="-180" /> Z <input type="text" name="minCoordZ" value="-1000" /></p>
    <p>To X <input type="text" name="maxCoordX" value="90" /> Y <input type="text" name="maxCoordY" value="180" /> Z <input type="text" name="maxCoordZ" value="10000" /></p>
    <p>Kinds <input type="text" name="Filter" placeholder="note,photo,video,audio,link" /></p>
    <input type="submit" value="Show markers" />
  </form>
</body>
</html>
