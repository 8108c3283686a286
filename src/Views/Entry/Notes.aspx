<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Notes</title></head>
<body>
  <h1>Notes</h1>
  <form method="post" action="/Entry/CreateNote">
    <p>Title <input type="text" name="Title" /></p>
    <p><textarea name="Content"></textarea></p>
    <% Html.RenderPartial("Place", "PlaceNote"); %>
    <input type="submit" value="Create" />
    Note id <input type="text" name="IDNote" /> <input type="submit" formaction="/Entry/EditNote" value="Save changes" />
  </form>
  <% Html.RenderPartial("Entries", "Note"); %>
</body>
</html>
