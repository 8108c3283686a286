/*
 * Lets an action run only when the current user is in the role named to the constructor, and
 * otherwise redirects to "Error".
 */
using System.Web.Mvc;

namespace WELRINIX.ExtensionClass
{
    public class UserInRoleAttribute : ActionFilterAttribute
    {
        private readonly string roleName;

        public UserInRoleAttribute(string roleName)
        {
            this.roleName = roleName;
        }
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.User.IsInRole(roleName))
            {
                return;
            }
            // Setting Result here short-circuits the request, so the action itself never runs.
            filterContext.Result = new RedirectResult("Error");
        }
    }
} 
