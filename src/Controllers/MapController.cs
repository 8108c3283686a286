/*
 * Serves map pages and JSON endpoints for locations and markers. Most actions just return the view
 * of the same name. Data actions either pass coordinates straight to locationService, or first
 * resolve the signed-in user's Account from accountRepository by User.Identity.Name and pass it
 * along. Coordinates travel as X, Y, Z doubles, and marker queries use a box given by min and max
 * corners plus a filter string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Security.Principal;
using System.Web.Security;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using SNFramework.Net.SNFramework.Core;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Core.AbstractServices;
using SNFramework.Net.SNFramework.Services.ConcreteServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using System.Data.SqlClient;
namespace WELRINIX.Controllers
{
    public class MapController : Controller
    {
        IAccountRepository accountRepository;
        ILocationService locationService;
        /// <summary>
        /// Both services are supplied by whatever constructs the controller and are kept for the
        /// controller's lifetime.
        /// </summary>
        public MapController(IAccountRepository accountRepository,ILocationService locationService)
        {
            this.accountRepository = accountRepository;
            this.locationService = locationService;
        }
        //Edit Position
        public ActionResult PositionSelector()
        {
            return View();
        }
        //DrawPath
        public ActionResult DrawPath()
        {
            return View();
        }
        //Action Take Photo,Video,Note, Map
        public ActionResult TakePhoto()
        {
            return View();
        }
        //Marker Control
        public ActionResult MarkerControl()
        {
            return View();
        }
        public ActionResult NotesMarkerControl()
        {
            return View();
        }
        public ActionResult PhotoMarkerControl()
        {
            return View();
        }
        public ActionResult VideoMarkerControl()
        {
            return View();
        }
        public ActionResult AudioMarkerControl()
        {
            return View();
        }
        public ActionResult StatusMarkerControl()
        {
            return View();
        }
        /// <summary>
        /// The image source is built by appending the query values to url as given, in a fixed
        /// order. For example, url "m?center=1" and zoom "5" start
        /// "m?center=1&amp;zoom=5&amp;size=". The caller must include the "?" in url, and
        /// pathlength goes to the view separately.
        /// </summary>
        public ActionResult PreviewPrint(string url, string zoom, string size, string path, string maptype, string sensor, string pathlength)
        {
            ViewData["src"] = url + "&zoom=" + zoom + "&size=" + size + "&path=" + path + "&maptype=" + maptype + "&sensor=" + sensor;
            ViewData["path"] = pathlength;
            return View();
        }
        public ActionResult DrawPolygon()
        {
            return View();
        }
        public ActionResult DrawCircle()
        {
            return View();
        }
        public ActionResult MapTooltip()
        {
            return View();
        }
        public ActionResult Settings()
        {
            return View();
        }
        //Get List Location
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult getListSuggestSysLocation(double CoordX,double CoordY,double CoordZ)
        {
            // JsonRequestBehavior.AllowGet is required here because MVC refuses to return JSON to
            // a GET request without it.
            ComboboxInputModel[] list = this.locationService.getListSysLocation(CoordX, CoordY, CoordZ).ToArray();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult getListSuggestMyLocation(double CoordX, double CoordY, double CoordZ)
        {
            SNFramework.Net.SNFramework.DomainServices.Account account = new SNFramework.Net.SNFramework.DomainServices.Account();
            // The account of the signed-in user is passed with the point so the service can pick
            // that user's locations.
            account = accountRepository.GetAccountByUsername(User.Identity.Name);
            ComboboxInputModel[] list = this.locationService.getListUserLocation(account,CoordX, CoordY, CoordZ).ToArray();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult getListTypeLocation()
        {
            ComboboxInputModel[] list = this.locationService.getListTypeLocation().ToArray();
            return Json(list, JsonRequestBehavior.AllowGet);
        }
        //Get MAC of Current Access Point
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult getMACCurrentAccessPoint()
        {
            MACAccessPointLocationInputModel mac = new MACAccessPointLocationInputModel();
            mac = this.locationService.getCurrentMACAccessPoint();
            // POST-only, so Json needs no AllowGet here.
            return Json(mac);
        }
        //Load Marker With Range and Filter
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadMakerWithRangeAndFilter(double minCoordX, double minCoordY, double minCoordZ, double maxCoordX, double maxCoordY, double maxCoordZ,string Filter)
        {
            SNFramework.Net.SNFramework.DomainServices.Account account = new SNFramework.Net.SNFramework.DomainServices.Account();
            try
            {

                // Any exception, from a missing account or from the service, ends in the catch and
                // returns an empty array. The client therefore sees a failure the same way as a
                // box with no markers.
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                //Get Result
                List<MarkerInputModel> results = this.locationService.GetListMarkerInRange(minCoordX, minCoordY, minCoordZ, maxCoordX,
                                                maxCoordY, maxCoordZ, Filter, account);
                return Json(results.ToArray());
            }
            catch
            {
                return Json(new List<MarkerInputModel>().ToArray());
            }
        }
    }
}
