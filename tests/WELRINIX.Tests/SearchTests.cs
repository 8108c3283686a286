/*
 * Seeds one location table with two places and two others with one place each, builds the search
 * index and checks that "market" finds exactly the three market places, paged two to a page, while
 * an empty keyword finds nothing.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using WELRINIX.Controllers;
using Xunit;

namespace WELRINIX.Tests
{
    public class SearchTests
    {
        [Fact]
        public void StartupIndexFindsPlacesOfEveryTableAndAnEmptyKeywordNothing()
        {
            string folder = Site.NewDatabase();
            // Only the first row matches "market"; "Zoo" is there to be left out of the results.
            DBHelper.Execute("INSERT INTO SystemLocations (CoordX, CoordY, CoordZ, NameLocation) VALUES (10.5, 106.7, 0, 'Ben Thanh Market'), (1, 2, 3, 'Zoo')");
            DBHelper.Execute("INSERT INTO UserLocations (AccountID, CoordX, CoordY, CoordZ, NameLocation) VALUES (1, 10.8, 106.6, 0, 'Market near home')");
            DBHelper.Execute("INSERT INTO MACAccessPointLocations (MACAddress, CoordX, CoordY, CoordZ, NameLocation) VALUES ('00:00:00:00:00:09', 10.9, 106.1, 0, 'Office market hall')");
            // Keeps the index files inside this test's own temporary folder.
            MvcApplication.ServerMapPath = Path.Combine(folder, "index");
            MvcApplication.build_lucene_index(null);

            var search = Site.Controller<SearchController>(null);
            var watch = Stopwatch.StartNew();
            var found = Site.Json(search.SearchResult(null, null, 1, 2, null, "market"));
            // Retries every 200 ms for up to 20 seconds, so an index that is not ready yet does
            // not fail the test on the first empty answer.
            while ((int)found["records"] == 0 && watch.ElapsedMilliseconds < 20000)
            {
                Thread.Sleep(200);
                found = Site.Json(search.SearchResult(null, null, 1, 2, null, "market"));
            }

            // Three matches at two rows a page give two pages.
            Assert.Equal(3, found["records"]);
            Assert.Equal(2, found["total"]);
            Assert.Equal(2, ((ICollection)found["rows"]).Count);
            // Page 2 holds the one remaining match.
            var second = Site.Json(search.SearchResult(null, null, 2, 2, null, "market"));
            Assert.Single((ICollection)second["rows"]);
            Assert.Equal(0, Site.Json(search.SearchResult(null, null, 1, 2, null, ""))["records"]);
        }
    }
}
