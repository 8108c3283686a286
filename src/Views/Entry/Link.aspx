<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Links</title></head>
<body>
  <h1>Links</h1>
  <form method="post" action="/Entry/CreateLink">
    <p>Title <input type="text" name="Title" /></p>
    <p>Address <input type="text" name="ExtUrlLink" /></p>
    <% Html.RenderPartial("Place", "PlaceLink"); %>
    <input type="submit" value="Create" />
    Link id <input type="text" name="IDLink" /> <input type="submit" formaction="/Entry/EditLink" value="Save changes" />
  </form>
  <% Html.RenderPartial("Entries", "Link"); %>
</body>
</html>
