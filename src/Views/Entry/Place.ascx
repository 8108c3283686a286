<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<fieldset>
  <legend>Place</legend>
  <select name="MethodLocation">
    <option value="0">None</option>
    <option value="1">A system location</option>
    <option value="2">One of my places</option>
    <option value="3">The current access point</option>
    <option value="4">A new place</option>
  </select>
  Location id <input type="text" name="IDLocation" value="0" />
  Name <input type="text" name="<%: Model %>" />
  X <input type="text" name="XCoord" value="0" /> Y <input type="text" name="YCoord" value="0" /> Z <input type="text" name="ZCoord" value="0" />
  Type <input type="text" name="TypeLocation" value="1" />
</fieldset>
