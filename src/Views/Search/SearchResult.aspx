<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Search places</title></head>
<body>
  <h1>Search places</h1>
  <form method="post" action="/Search/SearchResult">
    <input type="hidden" name="page" value="1" />
    <input type="hidden" name="rows" value="20" />
    <input type="text" name="keyword" />
    <input type="submit" value="Search" />
  </form>
</body>
</html>
