<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<form method="post" enctype="multipart/form-data" action="/Entry/<%: Model == "PHOTO" ? "UploadPhoTo" : Model == "VIDEO" ? "UploadVideo" : "UploadAudio" %>">
  <p>File <input type="file" name="fileData" /> <input type="submit" value="Upload" /> (answers the file's name)</p>
</form>
<form method="post" action="/Entry/CreateAlbum">
  <input type="hidden" name="MediaType" value="<%: Model %>" />
  <p>Title <input type="text" name="Title" /></p>
  <p>Description <input type="text" name="Description" /></p>
  <p>Uploaded files <input type="text" name="ListMedia" /> <input type="text" name="ListMedia" /></p>
  <% Html.RenderPartial("Place", "PlaceAlbum"); %>
  <input type="submit" value="Create" />
  Album id <input type="text" name="IDAlbum" /> <input type="submit" formaction="/Entry/EditAlbum" value="Save changes" />
</form>
<form method="post" action="/Entry/GetListMediaInAlbum">
  <p>Album id <input type="text" name="idAlbum" value="<%: Request.QueryString["id"] %>" /> <input type="submit" value="Files" /></p>
</form>
<% Html.RenderPartial("Entries", "Album", new ViewDataDictionary { { "MediaType", Model } }); %>
