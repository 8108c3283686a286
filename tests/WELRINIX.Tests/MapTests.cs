/*
 * Checks MapController's place suggestions, location types, current access point, map markers and
 * print preview, and LocationService's routing of a note's place. Each test starts from a new
 * database and writes rows straight through DBHelper, whose @p0 and @p1 placeholders take the
 * extra arguments in order. Names pulls the Name of each item in a JSON array.
 */
using System;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using SNFramework.Net.SNFramework.Services.ConcreteServices;
using WELRINIX.Controllers;
using Xunit;

namespace WELRINIX.Tests
{
    public class MapTests
    {
        public MapTests()
        {
            Site.NewDatabase();
        }

        private static string[] Names(dynamic items)
        {
            return ((object[])items).Select(i => (string)((dynamic)i)["Name"]).ToArray();
        }

        [Fact]
        public void SuggestionsComeNearestFirstAndTypesAreTheShippedOnes()
        {
            int ann = Site.Member("ann@example.com").AccountID, bob = Site.Member("bob@example.com").AccountID;
            DBHelper.Execute("INSERT INTO SystemLocations (CoordX, CoordY, CoordZ, NameLocation) VALUES (5, 5, 0, 'Far'), (1, 1, 0, 'Near'), (2, 2, 0, 'Middle')");
            DBHelper.Execute("INSERT INTO UserLocations (AccountID, CoordX, CoordY, CoordZ, NameLocation) VALUES (@p0, 3, 3, 0, 'Ann far'), (@p0, 0, 1, 0, 'Ann near'), (@p1, 0, 0, 0, 'Bob home')", ann, bob);
            var map = Site.Controller<MapController>("ann@example.com");

            // System places come nearest to (0,0,0) first: Near at (1,1), then Middle at (2,2),
            // then Far at (5,5).
            Assert.Equal(new[] { "Near", "Middle", "Far" }, Names(Site.Json(map.getListSuggestSysLocation(0, 0, 0))));
            // Only Ann's own places are suggested, so Bob home is left out although it sits at the
            // origin. Ann near at (0,1) comes before Ann far at (3,3).
            Assert.Equal(new[] { "Ann near", "Ann far" }, Names(Site.Json(map.getListSuggestMyLocation(0, 0, 0))));
            // The location types are a fixed list of nine, in this order.
            Assert.Equal(new[] { "Home", "Work", "School", "Restaurant", "Cafe", "Shop", "Park", "Hotel", "Other" }, Names(Site.Json(map.getListTypeLocation())));
        }

        [Fact]
        public void CurrentAccessPointIsTheOneWhoseMacTheAdapterAnswers()
        {
            // The expected access point is the one whose MAC equals the CurrentAccessPointMAC
            // setting, so that setting must hold the Library hall address.
            DBHelper.Execute("INSERT INTO MACAccessPointLocations (MACAddress, CoordX, CoordY, CoordZ, NameLocation) VALUES ('00:16:b6:2a:7c:01', 10.5, 106.7, 2, 'Library hall'), ('00:00:00:00:00:01', 1, 1, 1, 'Elsewhere')");
            var found = Site.Json(Site.Controller<MapController>("ann@example.com").getMACCurrentAccessPoint());
            Assert.Equal("Library hall", found["NameLocation"]);
            // Coordinates come back as decimals.
            Assert.Equal(10.5m, found["CoordX"]);
        }

        [Fact]
        public void MarkersAreMineAndMyFriendsInsideTheBoxOfTheFilteredKinds()
        {
            int ann = Site.Member("ann@example.com").AccountID, bob = Site.Member("bob@example.com").AccountID, eve = Site.Member("eve@example.com").AccountID;
            DBHelper.Execute("INSERT INTO Friends VALUES (@p0, @p1)", bob, ann);
            DBHelper.Execute("INSERT INTO SystemLocations (CoordX, CoordY, CoordZ, NameLocation) VALUES (1, 1, 0, 'In'), (50, 50, 0, 'Out')");
            // Ann's note, Bob's photo album and Eve's note sit at place 1, (1,1), inside the
            // queried box; Ann's link sits at place 2, (50,50), outside it.
            DBHelper.Execute("INSERT INTO Entries (AccountID, EntryType, Title, CreateDate, LocationID, ServiceLocationTypeID) VALUES " +
                "(@p0, 'Note', 'my note', @p3, 1, 1), (@p1, 'PHOTO', 'friend album', @p3, 1, 1), (@p2, 'Note', 'stranger note', @p3, 1, 1), (@p0, 'Link', 'far link', @p3, 2, 1)", ann, bob, eve, DateTime.Now);
            var map = Site.Controller<MapController>("ann@example.com");

            Func<string, string[]> titles = filter => ((object[])Site.Json(map.LoadMakerWithRangeAndFilter(0, 0, -1, 10, 10, 1, filter))).Select(m => (string)((dynamic)m)["Title"]).OrderBy(t => t).ToArray();
            // With no filter, Ann sees her own markers and her friend's, but not the stranger's.
            Assert.Equal(new[] { "friend album", "my note" }, titles(""));
            // The lower-case filter kind photo still keeps the PHOTO album.
            Assert.Equal(new[] { "friend album" }, titles("photo,video"));
            // Without a signed-in member, no markers load.
            Assert.Empty(Site.Json(Site.Controller<MapController>(null).LoadMakerWithRangeAndFilter(0, 0, -1, 10, 10, 1, "")));
        }

        [Fact]
        public void RouterKeepsAnExistingPlaceSavesANewOneOrNone()
        {
            var locations = new LocationService();
            Func<int, RouterServiceLocationObject> route = method => locations.RouterSaveOptionalLocation(new LocationInputModel
            {
                AccountID = 7, MethodLocation = method, LocationID = 3, CoordX = 1.5, CoordY = 2.5, CoorZ = 0, NameLocation = "Corner cafe", TypeLocationID = 5, CreateDate = DateTime.Now.ToShortDateString()
            });
            // Methods 1 to 3 keep the given LocationID 3 and report the method as
            // ServiceLocationTypeID.
            for (int method = 1; method <= 3; method++)
            {
                Assert.Equal(3, route(method).LocationID);
                Assert.Equal(method, route(method).ServiceLocationTypeID);
            }
            // Method 0 chooses no place, and none of these calls writes a UserLocations row.
            Assert.Null(route(0));
            Assert.Equal(0L, DBHelper.Scalar("SELECT COUNT(*) FROM UserLocations"));

            // Method 4 saves the place as a new row owned by account 7 and reports type 2.
            var saved = route(4);
            Assert.Equal(2, saved.ServiceLocationTypeID);
            Assert.Equal("Corner cafe", DBHelper.Scalar("SELECT NameLocation FROM UserLocations WHERE LocationID = @p0 AND AccountID = 7 AND CoordX = 1.5", saved.LocationID));
        }

        [Fact]
        public void PrintPreviewShowsTheMapImageAndThePathLength()
        {
            var view = (System.Web.Mvc.ViewResult)Site.Controller<MapController>(null).PreviewPrint("http://maps.test/img?c=1", "12", "400x300", "1,2|3,4", "roadmap", "false", "2.5 km");
            // The base URL gets zoom, size, path, maptype and sensor appended in that order, and
            // the distance text passes through unchanged.
            Assert.Equal("http://maps.test/img?c=1&zoom=12&size=400x300&path=1,2|3,4&maptype=roadmap&sensor=false", view.ViewData["src"]);
            Assert.Equal("2.5 km", view.ViewData["path"]);
        }
    }
}
