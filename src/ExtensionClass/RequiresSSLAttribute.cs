using System;
using System.Web.Mvc;

namespace WELRINIX.ExtensionClass
{
    /// <summary>
    /// Redirects a request that is neither secure nor local to the same URL over https.
    /// </summary>
    public class RequiresSSLAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var request = filterContext.HttpContext.Request;
            if (request.IsSecureConnection || request.IsLocal)
                return;
            var url = new UriBuilder(request.Url) { Scheme = Uri.UriSchemeHttps, Port = -1 };
            filterContext.Result = new RedirectResult(url.ToString());
        }
    }
}
