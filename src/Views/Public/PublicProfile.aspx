<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<SNFramework.Net.SNFramework.DomainServices.ExtendObject.AttributeItemOfProfile>" %>
<!DOCTYPE html>
<html>
<head><title>Profile</title></head>
<body>
  <h1>Profile</h1>
  <dl>
  <% foreach (var property in typeof(SNFramework.Net.SNFramework.DomainServices.ExtendObject.AttributeItemOfProfile).GetProperties()) {
       var value = property.GetValue(Model, null);
       if (value != null) { %>
    <dt><%: property.Name %></dt><dd><%: value %></dd>
  <% } } %>
  </dl>
</body>
</html>
