/*
 * Serves a search page and, on POST, runs a keyword search and returns one page of hits as JSON:
 * page count, current page, total records and the rows, each with X, Y, Z and location name as
 * strings.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.DomainServices.InputModels;

namespace WELRINIX.Controllers
{
    public class SearchController : Controller
    {
        public ActionResult SearchResult()
        {
            return View();
        }

        [HttpPost]
        public ActionResult SearchResult(string sidx, string sord, int page, int rows, string search, string keyword)
        {
            try
            {
                var searchItems = MvcApplication.Searching(keyword).AsQueryable();

                // create paging
                var pageIndex = Convert.ToInt32(page) - 1;
                var pageSize = rows;
                int totalRecords = searchItems.Count();
                // Float division rounded up counts a partial last page, so 23 records at 10 rows
                // give ceil(2.3) = 3 pages.
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);
                // The page number is 1-based, so page 3 at 10 rows skips 20 and takes the
                // remaining 3 of 23.
                var result = searchItems.Skip(pageIndex * pageSize).Take(pageSize);

                // Each row's id is its X coordinate, and its cell values stay in X, Y, Z, name
                // order.
                var revert = result.Select(ss => new
                {
                    i = ss.CoordX,
                    cell = new[] { ss.CoordX.ToString(), ss.CoordY.ToString(), ss.CoordZ.ToString(), ss.NameLocation }
                }).ToArray();
                // The page value is echoed back from the request unchanged.
                return Json(new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows = revert
                });
            }
            catch
            {
                // Any failure surfaces as 404. An empty keyword is no failure: Searching
                // answers an empty list, so the grid gets no rows.
                throw new HttpException(404, "Error");
            }
        }
    }
}
