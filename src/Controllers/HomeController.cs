using System.Web.Mvc;

namespace WELRINIX.Controllers
{
    public class HomeController : Controller
    {
        // GET: /Home/Index, the start page, linking the site's screens.
        public ActionResult Index()
        {
            return View();
        }
    }
}
