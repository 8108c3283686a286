<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Videos</title></head>
<body>
  <h1>Videos</h1>
  <form method="post" action="/Entry/CreateVideo">
    <p>Title <input type="text" name="Title" /></p>
    <p>Address <input type="text" name="UrlVideo" /></p>
    <p>Description <input type="text" name="Description" /></p>
    <% Html.RenderPartial("Place", "PlaceVideo"); %>
    <input type="submit" value="Create" />
    Video id <input type="text" name="IDVideo" /> <input type="submit" formaction="/Entry/EditVideo" value="Save changes" />
  </form>
  <% Html.RenderPartial("Entries", "Video"); %>
</body>
</html>
