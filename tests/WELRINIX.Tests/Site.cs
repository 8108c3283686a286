using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Script.Serialization;
using Moq;
using SNFramework.Net.SNFramework.Core;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using Xunit;

// Every test points the one DataDirectory at a database of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELRINIX.Tests
{
    /// <summary>
    /// The site as its tests see it: a fresh database from the schema file, and controllers
    /// made by the site's own controller factory for a signed-in user.
    /// </summary>
    public static class Site
    {
        private class Factory : StructureMapControllerFactory
        {
            public IController Create(RequestContext context, Type type)
            {
                return GetControllerInstance(context, type);
            }
        }

        public static string NewDatabase()
        {
            string folder = Path.Combine(Path.GetTempPath(), "welrinix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            DBHelper.Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            return folder;
        }

        /// <summary>
        /// A controller for a request by user (null: signed out); Server.MapPath maps into folder.
        /// </summary>
        public static T Controller<T>(string user, string folder = null) where T : Controller
        {
            var http = new Mock<HttpContextBase> { DefaultValue = DefaultValue.Mock };
            http.Setup(h => h.User).Returns(new CustomPrincipal(new GenericIdentity(user ?? "")));
            http.Setup(h => h.Request.Cookies).Returns(new HttpCookieCollection());
            http.Setup(h => h.Server.MapPath(It.IsAny<string>())).Returns<string>(p => Path.Combine(folder ?? "", p.TrimStart('~', '/')));
            var context = new RequestContext(http.Object, new RouteData());
            var controller = (T)new Factory().Create(context, typeof(T));
            controller.ControllerContext = new ControllerContext(context, controller);
            return controller;
        }

        /// <summary>
        /// A verified account whose password is "secret".
        /// </summary>
        public static Account Member(string email, string role = "Member")
        {
            var account = new Account { Username = email, Email = email, Password = Cryptography.MD5("secret"), FirstName = "F" + email, LastName = "L" + email, BirthDate = new DateTime(1990, 1, 2), EmailVerified = true, Role = role };
            new AccountRepository().SaveAccount(account);
            return account;
        }

        /// <summary>
        /// The JSON that the result answers, read back: objects as dictionaries, arrays as object[].
        /// </summary>
        public static dynamic Json(ActionResult result)
        {
            var serializer = new JavaScriptSerializer();
            return serializer.DeserializeObject(serializer.Serialize(((JsonResult)result).Data));
        }

        public static string Text(ActionResult result)
        {
            return ((ContentResult)result).Content;
        }
    }
}
