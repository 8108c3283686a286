<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Notifications</title></head>
<body>
  <h1>Notifications</h1>
  <p><a href="/Notification/GetAmountOfNotification">Unread</a></p>
  <form method="post" action="/Notification/LoadListNotification">
    <input type="hidden" name="page" value="1" />
    <input type="hidden" name="rows" value="20" />
    <select name="strAlertType"><option value="">All</option><option>Like</option><option>Comment</option></select>
    <input type="submit" value="List" />
  </form>
  <form method="post" action="/Notification/UpdateIsReadForAllNotification">
    <input type="text" name="arr_idNotification" placeholder="1,2,3" />
    <input type="submit" value="Mark read" />
  </form>
</body>
</html>
