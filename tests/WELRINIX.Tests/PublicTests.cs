/*
 * Checks what PublicController shows of Ann's profile, friend list and entries to Ann herself, to
 * her friend Bob and to the stranger Eve. It also checks the avatar in the left navigator and
 * NotificationController's list and unread count. Each test gets a new database with the three
 * members and one Friends row pairing Bob with Ann. Profile renders Ann's public profile as the
 * given viewer sees it.
 */
using System.Linq;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using WELRINIX.Controllers;
using Xunit;

namespace WELRINIX.Tests
{
    public class PublicTests
    {
        /// <summary>
        /// Account IDs of the three members, used as entry owners and as Friends columns.
        /// </summary>
        private readonly int ann, bob, eve;

        // Ann and Bob are friends; Eve is a stranger to both.
        public PublicTests()
        {
            Site.NewDatabase();
            ann = Site.Member("ann@example.com").AccountID;
            bob = Site.Member("bob@example.com").AccountID;
            eve = Site.Member("eve@example.com").AccountID;
            DBHelper.Execute("INSERT INTO Friends VALUES (@p0, @p1)", bob, ann);
        }

        private AttributeItemOfProfile Profile(string viewer)
        {
            return (AttributeItemOfProfile)((ViewResult)Site.Controller<PublicController>(viewer).PublicProfile(ann)).Model;
        }

        [Fact]
        public void ProfileShowsEachAttributeAsItsFlagAllows()
        {
            DBHelper.Execute("INSERT INTO Profiles (ProfileID, MyPlace, CurrentJob, Diploma, Hobby) VALUES (@p0, 'Saigon', 'Engineer', 'BSc', 'Chess')", ann);
            // Place: friends; job: only Ann; diploma: everyone; hobby: no flag.
            DBHelper.Execute("INSERT INTO PrivacyFlags VALUES (@p0, 5, 1), (@p0, 7, 2), (@p0, 8, 0)", ann);

            var friend = Profile("bob@example.com");
            Assert.True(friend.isFriend);
            // Bob, a friend, sees the place but not the job, and the unflagged hobby shows to him
            // as it does to Eve.
            Assert.Equal(new[] { "Saigon", null, "BSc", "Chess" }, new[] { friend.MyPlace, friend.CurrentJob, friend.Diploma, friend.Hobby });
            var stranger = Profile("eve@example.com");
            Assert.False(stranger.isFriend);
            // Eve sees only the diploma, flagged for everyone, and the unflagged hobby.
            Assert.Equal(new[] { null, null, "BSc", "Chess" }, new[] { stranger.MyPlace, stranger.CurrentJob, stranger.Diploma, stranger.Hobby });
            Assert.Equal("Engineer", Profile("ann@example.com").CurrentJob);
            // A null birth date still renders the profile, with the first name that Member sets.
            DBHelper.Execute("UPDATE Accounts SET BirthDate = NULL WHERE AccountID = @p0", ann);
            Assert.Equal("Fann@example.com", Profile("eve@example.com").FirstName);
            // An unknown member ID gives a model with no first name.
            Assert.Null(((AttributeItemOfProfile)((ViewResult)Site.Controller<PublicController>("bob@example.com").PublicProfile(999)).Model).FirstName);
        }

        [Fact]
        public void FriendListLeavesTheViewerOut()
        {
            // With Ann also paired with Eve, Bob's view of Ann's friends holds only Eve.
            DBHelper.Execute("INSERT INTO Friends VALUES (@p0, @p1)", ann, eve);
            var rows = (object[])Site.Json(Site.Controller<PublicController>("bob@example.com").PublicFriendList(null, null, 1, 10, null, ann))["rows"];
            var row = (object[])((dynamic)rows.Single())["cell"];
            // The cells are the ID as text, the profile path, last and first name, the e-mail and
            // the birth date that Member sets.
            Assert.Equal(new object[] { eve.ToString(), "/Public/Index/socialnetworkmember/id" + eve, "Leve@example.com Feve@example.com", "eve@example.com", "1990-01-02" }, row);
        }

        [Fact]
        public void FriendsSeeTheMembersEntriesAndStrangersNone()
        {
            var entries = Site.Controller<EntryController>("ann@example.com");
            entries.CreateNote(new NoteInputModel { Title = "Walk" });
            entries.CreateAlbum(new MediaInputModel { MediaType = "PHOTO", Title = "Trip" });
            entries.CreateVideo(new VideoInputModel { Title = "Clip" });
            entries.CreateLink(new LinkInputModel { Title = "Pho", ExtUrlLink = "http://127.0.0.1:1/" });

            var friend = Site.Controller<PublicController>("bob@example.com");
            var stranger = Site.Controller<PublicController>("eve@example.com");
            foreach (var list in new System.Func<PublicController, ActionResult>[] {
                p => p.LoadListNotesOfFriend(null, null, 1, 10, null, ann), p => p.LoadListAlbumPhotosOfFriend(null, null, 1, 10, null, ann),
                p => p.LoadListVideosOfFriend(null, null, 1, 10, null, ann), p => p.LoadListLinksOfFriend(null, null, 1, 10, null, ann) })
            {
                // Each list shows Ann's one entry of its kind to Bob and none to Eve.
                Assert.Equal(1, Site.Json(list(friend))["records"]);
                Assert.Equal(0, Site.Json(list(stranger))["records"]);
            }
            // The album title sits in column 2.
            Assert.Equal("Trip", Site.Json(friend.LoadListAlbumPhotosOfFriend(null, null, 1, 10, null, ann))["rows"][0]["cell"][2]);
        }

        [Fact]
        public void NavigatorShowsTheAvatarOrThePlaceholder()
        {
            var page = Site.Controller<PublicController>("bob@example.com");
            // Without a Profiles row, the placeholder image is given.
            Assert.Equal("/images/anonymous_avatar.gif", ((ViewResult)page.PublicNavigatorLeft(ann)).ViewData["urlAvatarMember"]);
            DBHelper.Execute("INSERT INTO Profiles (ProfileID, Avatar) VALUES (@p0, '/Uploads/Photo/photo_1.jpg')", ann);
            Assert.Equal("/Uploads/Photo/photo_1.jpg", ((ViewResult)page.PublicNavigatorLeft(ann)).ViewData["urlAvatarMember"]);
            // An unknown member gives an empty string rather than the placeholder.
            Assert.Equal("", ((ViewResult)page.PublicNavigatorLeft(999)).ViewData["urlAvatarMember"]);
        }

        [Fact]
        public void NotificationsAreListedByKindMarkedReadAndCounted()
        {
            Site.Controller<EntryController>("ann@example.com").CreateNote(new NoteInputModel { Title = "Walk" });
            var bobEntries = Site.Controller<EntryController>("bob@example.com");
            bobEntries.AddLike(1);
            bobEntries.CreateComment(1, "Nice");
            Site.Controller<EntryController>("ann@example.com").CreateComment(1, "Thanks");

            var notifications = Site.Controller<NotificationController>("ann@example.com");
            // Bob's like and comment give Ann two notifications; her own comment on her entry adds
            // none.
            Assert.Equal(2, Site.Json(notifications.LoadListNotification(null, null, 1, 10, null, ""))["records"]);
            var comments = Site.Json(notifications.LoadListNotification(null, null, 1, 10, null, "Comment"));
            // The Comment filter lists the comment, whose text is the commenter's last and first
            // name, the action and the entry title in quotes.
            Assert.Equal("Lbob@example.com Fbob@example.com commented on your entry \"Walk\"", comments["rows"][0]["cell"][1]);
            Assert.Equal("2", Site.Text(notifications.GetAmountOfNotification()));
            // Cell 0 of the row is passed to mark it read, leaving one unread.
            notifications.UpdateIsReadForAllNotification(comments["rows"][0]["cell"][0]);
            Assert.Equal("1", Site.Text(notifications.GetAmountOfNotification()));
            // Bob, who only acted on Ann's entry, has nothing unread.
            Assert.Equal("0", Site.Text(Site.Controller<NotificationController>("bob@example.com").GetAmountOfNotification()));
        }
    }
}
