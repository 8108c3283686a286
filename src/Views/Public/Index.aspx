<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Member <%: ViewData["idMember"] %></title></head>
<body>
  <h1>Member <%: ViewData["idMember"] %></h1>
  <p>
    <a href="/Public/PublicProfile?idMember=<%: ViewData["idMember"] %>">Profile</a> ·
    <a href="/Public/PublicNavigatorLeft?idMember=<%: ViewData["idMember"] %>">Avatar</a> ·
    <a href="/Public/PublicLogo?idMember=<%: ViewData["idMember"] %>">Logo</a>
  </p>
  <% foreach (var list in new[] { "PublicFriendList", "LoadListNotesOfFriend", "LoadListAlbumPhotosOfFriend", "LoadListVideosOfFriend", "LoadListLinksOfFriend" }) { %>
  <form method="post" action="/Public/<%: list %>">
    <input type="hidden" name="idMember" value="<%: ViewData["idMember"] %>" />
    <input type="hidden" name="page" value="1" />
    <input type="hidden" name="rows" value="20" />
    <input type="submit" value="<%: list %>" />
  </form>
  <% } %>
</body>
</html>
