/*
 * Exercises EntryController on notes, albums, uploads, videos, links, likes, comments and view
 * counts, each test against a new database. The constructor creates the database folder, registers
 * Ann and Bob in that order, and builds Ann's controller over the folder; tests acting as Bob or
 * Eve build their own controllers. The hard-coded entry ID 1 is the first entry a test creates.
 * List actions answer grid JSON whose rows hold cell arrays, which Cell reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Moq;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using WELRINIX.Controllers;
using Xunit;

namespace WELRINIX.Tests
{
    public class EntryTests
    {
        /// <summary>
        /// Also the upload root: uploads land under its Uploads folder, and PublicPages reads page
        /// files from it.
        /// </summary>
        private readonly string folder;
        private readonly EntryController ann;

        public EntryTests()
        {
            folder = Site.NewDatabase();
            Site.Member("ann@example.com");
            Site.Member("bob@example.com");
            ann = Site.Controller<EntryController>("ann@example.com", folder);
        }

        /// <summary>
        /// Casts through dynamic: rows is an object array, each row's cell holds the column values,
        /// and the chosen one is returned as a string.
        /// </summary>
        private static string Cell(dynamic grid, int row, int cell)
        {
            return (string)((dynamic)((object[])grid["rows"])[row])["cell"][cell];
        }

        [Fact]
        public void NoteIsCreatedWithANewPlaceEditedListedAndShownAsNewest()
        {
            Assert.Equal("OK", Site.Text(ann.CreateNote(new NoteInputModel { Title = "Old", Content = "a" })));
            // MethodLocation 4 saves the named place as a new user location. The entry's
            // ServiceLocationTypeID therefore becomes 2, and its IDLocation points at the River
            // bank row.
            Assert.Equal("OK", Site.Text(ann.CreateNote(new NoteInputModel { Title = "Walk", Content = "b", MethodLocation = 4, PlaceNote = "River bank", XCoord = 1, YCoord = 2 })));
            var newest = Site.Json(ann.LoadNoteDefault());
            Assert.Equal("Walk", newest["Title"]);
            Assert.Equal(2, newest["ServiceLocationTypeID"]);
            Assert.Equal("River bank", DBHelper.Scalar("SELECT NameLocation FROM UserLocations WHERE LocationID = @p0", (int)newest["IDLocation"]));

            Assert.Equal("OK", Site.Text(ann.EditNote(new NoteInputModel { IDNote = 1, Title = "Older", Content = "c" })));
            var bob = Site.Controller<EntryController>("bob@example.com");
            // Bob's edit of Ann's note is refused and leaves Ann's content c in place.
            Assert.Equal("You can edit only your own entries!", Site.Text(bob.EditNote(new NoteInputModel { IDNote = 1, Title = "Bob's", Content = "d" })));
            Assert.Equal("c", Site.Json(ann.GetContentNote(1))["Content"]);
            var list = Site.Json(ann.GetListNoteByUser(null, null, 1, 10, null));
            Assert.Equal(2, list["records"]);
            // Titles sit in column 2; they are sorted because the list order is not asserted.
            Assert.Equal(new[] { "Older", "Walk" }, new[] { Cell(list, 0, 2), Cell(list, 1, 2) }.OrderBy(t => t));
        }

        [Fact]
        public void AlbumKeepsItsUploadedFilesUnderGeneratedNames()
        {
            // The upload folder must exist beforehand, and the mocked SaveAs writes real bytes so
            // File.Exists can check the saved name.
            Directory.CreateDirectory(Path.Combine(folder, "Uploads", "Photo"));
            var file = new Mock<HttpPostedFileBase>();
            file.Setup(f => f.ContentLength).Returns(3);
            file.Setup(f => f.FileName).Returns("beach.png");
            file.Setup(f => f.SaveAs(It.IsAny<string>())).Callback<string>(path => File.WriteAllText(path, "png"));
            string first = ann.UploadPhoTo(file.Object), second = ann.UploadPhoTo(file.Object);
            // Both uploads of beach.png get distinct names of the form photo_<digits>.png.
            Assert.Matches(@"^photo_\d+\.png$", first);
            Assert.NotEqual(first, second);
            Assert.True(File.Exists(Path.Combine(folder, "Uploads", "Photo", first)));

            Assert.Equal("OK", Site.Text(ann.CreateAlbum(new MediaInputModel { MediaType = "PHOTO", Title = "Beach", ListMedia = new[] { first, second }.ToList() })));
            Assert.Equal("OK", Site.Text(ann.CreateAlbum(new MediaInputModel { MediaType = "AUDIO", Title = "Songs" })));
            var album = Site.Json(ann.LoadAlbumDefault("PHOTO"));
            Assert.Equal("Beach", album["Title"]);
            Assert.Equal(new object[] { first, second }, Site.Json(ann.GetListMediaInAlbum((int)album["IDAlbum"]))["ListMedia"]);
            // Editing with blank media names keeps the album's existing files, as the next check
            // shows.
            Assert.Equal("OK", Site.Text(ann.EditAlbum(new MediaInputModel { IDAlbum = (int)album["IDAlbum"], MediaType = "PHOTO", Title = "Sea", ListMedia = new[] { "", "" }.ToList() })));
            Assert.Equal(new object[] { first, second }, Site.Json(ann.GetListMediaInAlbum((int)album["IDAlbum"]))["ListMedia"]);
            // Another member sees the poster as last name then first name, which Member sets to L
            // and F followed by the e-mail.
            Assert.Equal("Lann@example.com Fann@example.com", Site.Json(Site.Controller<EntryController>("bob@example.com").GetListMediaInAlbum((int)album["IDAlbum"]))["UserPost"]);
            // Only albums of the requested media type are counted, so the PHOTO album is left out.
            Assert.Equal(1, Site.Json(ann.GetListAlbumByUser(null, null, 1, 10, null, "AUDIO"))["records"]);
        }

        [Fact]
        public void VideoIsCreatedEditedAndOpened()
        {
            Assert.Equal("OK", Site.Text(ann.CreateVideo(new VideoInputModel { Title = "Clip", UrlVideo = "http://videos.test/1" })));
            // The new video's ID comes from the newest-video action rather than being assumed.
            int id = (int)Site.Json(ann.LoadVideoDefault())["IDVideo"];
            Assert.Equal("OK", Site.Text(ann.EditVideo(new VideoInputModel { IDVideo = id, Title = "Clip 2", UrlVideo = "http://videos.test/2" })));
            Assert.Equal("http://videos.test/2", Site.Json(ann.GetContentVideo(id))["UrlVideo"]);
            Assert.Equal("Clip 2", Cell(Site.Json(ann.GetListVideoByUser(null, null, 1, 10, null)), 0, 2));
        }

        // Pages of a public host, read from files instead of the network.
        private class PublicPages : IWebRequestCreate
        {
            /// <summary>
            /// Static because RegisterPrefix takes one instance for the whole process; it is set
            /// before each use.
            /// </summary>
            public static string Folder;

            public WebRequest Create(Uri uri)
            {
                // Maps the URL path onto a file under Folder, so WebRequest.Create returns a file
                // request; for example, /pho.html reads pho.html from the test folder.
                return WebRequest.Create(new Uri(Path.Combine(Folder, uri.AbsolutePath.TrimStart('/'))));
            }
        }

        [Fact]
        public void LinkKeepsTheDescriptionOfItsPageButReadsNoneOfThisMachine()
        {
            PublicPages.Folder = folder;
            WebRequest.RegisterPrefix("http://pages.welrinix.test/", new PublicPages());
            File.WriteAllText(Path.Combine(folder, "pho.html"), "<html><head><title>Pho</title><meta name=\"description\" content=\"Saigon's noodles &amp; more\"></head></html>");
            string url = "http://pages.welrinix.test/pho.html";
            Assert.Equal("OK", Site.Text(ann.CreateLink(new LinkInputModel { Title = "Pho", ExtUrlLink = url })));
            var link = Site.Json(ann.LoadLinkDefault());
            // The page's meta description is stored with its HTML entity decoded.
            Assert.Equal("Saigon's noodles & more", link["DescriptionLink"]);
            Assert.Equal(url, Site.Json(ann.GetContentLink((int)link["IDLink"]))["ExtUrlLink"]);

            // Binding port 0 lets the system pick a free port, which is released and then claimed
            // by the HttpListener.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // Serves a single request with a titled page from this machine.
            Task.Run(() =>
            {
                var context = server.GetContext();
                byte[] page = Encoding.UTF8.GetBytes("<html><head><title>Internal</title></head></html>");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            });
            Assert.Equal("OK", Site.Text(ann.EditLink(new LinkInputModel { IDLink = (int)link["IDLink"], Title = "Pho", ExtUrlLink = url })));
            server.Stop();
            // An address on this machine yields the fallback text instead of anything from the
            // served page.
            Assert.Equal("Could not found content!!", Site.Json(ann.LoadLinkDefault())["DescriptionLink"]);
        }

        [Fact]
        public void LikeCountsOncePerMemberAndCommentsStayShort()
        {
            ann.CreateNote(new NoteInputModel { Title = "Walk" });
            var bob = Site.Controller<EntryController>("bob@example.com");
            Assert.Equal("1", Site.Text(bob.AddLike(1)));
            // A second like from the same member leaves the count at 1, and liking turns
            // isPermitLike off.
            Assert.Equal("1", Site.Text(bob.AddLike(1)));
            Assert.False(Site.Json(bob.GetContentNote(1))["isPermitLike"]);

            // A comment of 241 characters is refused; shorter comments are accepted.
            Assert.Equal("Your commnent must be less than 240 words!", Site.Text(bob.CreateComment(1, new string('x', 241))));
            Assert.Equal("OK", Site.Text(bob.CreateComment(1, "first")));
            Assert.Equal("OK", Site.Text(ann.CreateComment(1, "second")));
            var comments = Site.Json(ann.GetListComment(null, null, 1, 10, null, 1));
            // Comment bodies sit in column 4, in the order they were made.
            Assert.Equal(new[] { "first", "second" }, new[] { Cell(comments, 0, 4), Cell(comments, 1, 4) });
            Assert.Equal("second", Site.Json(ann.GetComment(1))["CommentBody"]);
            Assert.Equal(2, Site.Json(ann.GetContentNote(1))["Comment"]);
        }

        [Fact]
        public void CommentsAreForTheOwnerAndFriendsOnly()
        {
            ann.CreateNote(new NoteInputModel { Title = "Walk" });
            Site.Member("eve@example.com");
            // Bob may not comment until a Friends row pairs account 2, Bob, with account 1, Ann;
            // Eve still may not, and the owner may.
            Assert.False(Site.Json(Site.Controller<EntryController>("bob@example.com").GetContentNote(1))["isComment"]);
            DBHelper.Execute("INSERT INTO Friends VALUES (2, 1)");
            Assert.True(Site.Json(Site.Controller<EntryController>("bob@example.com").GetContentNote(1))["isComment"]);
            Assert.False(Site.Json(Site.Controller<EntryController>("eve@example.com").GetContentNote(1))["isComment"]);
            Assert.True(Site.Json(ann.GetContentNote(1))["isComment"]);
        }

        [Fact]
        public void OpeningCountsViewsThatRateAgainstLikes()
        {
            ann.CreateNote(new NoteInputModel { Title = "Walk" });
            Site.Controller<EntryController>("bob@example.com").AddLike(1);
            // Bob's like adds no view, and each open counts after its own result is built. The
            // first open shows 0, and the third shows the two opens before it.
            Assert.Equal(0, Site.Json(ann.GetContentNote(1))["View"]);
            ann.GetContentNote(1);
            var note = Site.Json(ann.GetContentNote(1));
            Assert.Equal(2, note["View"]);
            // With 2 views and 1 like, the rate comes out as 4.
            Assert.Equal(4, note["Rate"]);
        }
    }
}
