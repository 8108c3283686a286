<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<%-- Model names the entries in the actions: Note, Video, Link or Album. A grid row's link (?id=N) fills the entry ids. --%>
<form method="post" action="/Entry/GetContent<%: Model %>">
  <input type="hidden" name="MediaType" value="<%: ViewData["MediaType"] %>" />
  <p>Id <input type="text" name="id<%: Model %>" value="<%: Request.QueryString["id"] %>" /> <input type="submit" value="Open" />
    <input type="submit" formaction="/Entry/Load<%: Model %>Default" value="Newest" /></p>
  <p>Page <input type="text" name="page" value="1" /> Rows <input type="text" name="rows" value="20" />
    <input type="submit" formaction="/Entry/GetList<%: Model %>ByUser" value="List mine" /></p>
</form>
<form method="post" action="/Entry/CreateComment">
  <p>Entry id <input type="text" name="idEntry" value="<%: Request.QueryString["id"] %>" />
    <input type="submit" formaction="/Entry/AddLike" value="Like" />
    <input type="submit" formaction="/Entry/GetComment" value="Last comment" /></p>
  <p>Page <input type="text" name="page" value="1" /> Rows <input type="text" name="rows" value="20" />
    <input type="submit" formaction="/Entry/GetListComment" value="Comments" /></p>
  <p><textarea name="bodyComment"></textarea> <input type="submit" value="Comment" /></p>
</form>
