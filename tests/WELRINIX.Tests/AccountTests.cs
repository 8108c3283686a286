/*
 * Drives AccountController through registration, e-mail verification, sign-in, password reset and
 * change, and profile edits, and checks the role and HTTPS action filters. The constructor gives
 * each test a new database whose folder also serves as the application path for forms
 * authentication. It also sets Configuration's domain name and key, empties the static e-mail
 * queue and installs a fresh HttpContext. Mailed takes the next queued message for one recipient,
 * and SignedInName decrypts the forms cookie of the current response, so both depend on that setup
 * running first.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using Moq;
using SNFramework.Net.SNFramework.Core;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices;
using SNFramework.Net.SNFramework.Services.ConcreteServices;
using WELRINIX.Controllers;
using WELRINIX.ExtensionClass;
using Xunit;

namespace WELRINIX.Tests
{
    public class AccountTests
    {
        public AccountTests()
        {
            string folder = Site.NewDatabase();
            // Forms authentication reads the web configuration of the application at this path.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", folder);
            // RegisterThenVerifyThenSignIn expects mailed links to start with this host and port.
            Configuration.DOMAIN_NAME = "127.0.0.1:8080";
            Configuration.KEYENCRYPT = "test key";
            MailMessage old;
            // The queue is static, so messages left by an earlier test would otherwise be taken by
            // Mailed here.
            while (EmailService.Queue.TryDequeue(out old)) { }
            // A real HttpContext whose response writes to a StringWriter gives sign-in a cookie
            // collection that SignedInName can read back.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
        }

        /// <summary>
        /// Fails unless a message is queued and it has exactly one recipient, equal to to; returns
        /// the body for the caller to split into words.
        /// </summary>
        private static string Mailed(string to)
        {
            MailMessage message;
            Assert.True(EmailService.Queue.TryDequeue(out message));
            Assert.Equal(to, message.To.Single().Address);
            return message.Body;
        }

        private static string SignedInName()
        {
            var cookie = HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName];
            return FormsAuthentication.Decrypt(cookie.Value).Name;
        }

        [Fact]
        public void RegisterThenVerifyThenSignIn()
        {
            var account = Site.Controller<AccountController>("someone@example.com");
            // A new e-mail registers with "1"; the same e-mail again gives "0", whatever the other
            // fields hold.
            Assert.Equal("1", Site.Text(account.Register(new PersonInputModel { Email = "ann@example.com", Password = "pw", FirstName = "Ann" })));
            Assert.Equal("0", Site.Text(account.Register(new PersonInputModel { Email = "ann@example.com", Password = "other" })));
            // The verification link is the last space-separated word of the body, and its last
            // path segment is the token passed to VerificationEmail.
            string link = Mailed("ann@example.com").Split(' ').Last();
            Assert.StartsWith("http://127.0.0.1:8080/Account/VerificationEmail/", link);

            // Signing in before verification is refused, even with the right password.
            Assert.StartsWith("Your account has been verified yet", Site.Text(account.LoginValidate("ann@example.com", "pw", null)));
            account.VerificationEmail(link.Split('/').Last());
            Assert.True(new AccountRepository().GetAccountByUsername("ann@example.com").EmailVerified);
            // After verification the same password signs in, and the forms ticket names the
            // e-mail.
            Assert.Equal("OK", Site.Text(account.LoginValidate("ann@example.com", "pw", "on")));
            Assert.Equal("ann@example.com", SignedInName());
        }

        [Fact]
        public void WrongPasswordOrEmptyFieldsAreRefused()
        {
            Site.Member("bob@example.com");
            var account = Site.Controller<AccountController>(null);
            Assert.StartsWith("Login fail", Site.Text(account.LoginValidate("bob@example.com", "wrong", null)));
            // A null e-mail and password give the same refusal as a wrong password.
            Assert.StartsWith("Login fail", Site.Text(account.LoginValidate(null, null, null)));
            Assert.Equal("Please enter your e-mail and a password.", Site.Text(account.Register(new PersonInputModel())));
        }

        [Fact]
        public void ForgottenPasswordMailsOneThatSignsIn()
        {
            // Member gives bob the password "secret", which the sign-ins below rely on.
            Site.Member("bob@example.com");
            var account = Site.Controller<AccountController>(null);
            Assert.Equal("No account has this email!", Site.Text(account.ForgetPassword("nobody@example.com")));
            Assert.Equal("OK", Site.Text(account.ForgetPassword("bob@example.com")));
            // The body ends with the new password and contains exactly one word holding the reset
            // link.
            string[] mail = Mailed("bob@example.com").Split(' ');
            string password = mail.Last(), link = mail.Single(w => w.Contains("/Account/ResetPassword/"));
            Assert.True(password.Length >= 12);
            // Nothing changes until the mailed link is opened.
            Assert.Equal("OK", Site.Text(account.LoginValidate("bob@example.com", "secret", null)));
            Assert.Equal("Your new password is set!", ((ViewResult)account.ResetPassword(link.Split('/').Last())).ViewData["Message"]);
            Assert.StartsWith("Login fail", Site.Text(account.LoginValidate("bob@example.com", "secret", null)));
            Assert.Equal("OK", Site.Text(account.LoginValidate("bob@example.com", password, null)));
            // A reset link works once; opening it again is refused.
            Assert.Equal("This link is no longer valid!", ((ViewResult)account.ResetPassword(link.Split('/').Last())).ViewData["Message"]);
        }

        [Fact]
        public void ChangePasswordNeedsTheOldOne()
        {
            Site.Member("bob@example.com");
            var account = Site.Controller<AccountController>("bob@example.com");
            Assert.Equal("Old password is not correct!", Site.Text(account.ChangePassword("wrong", "new")));
            Assert.Equal("OK", Site.Text(account.ChangePassword("secret", "new")));
            Assert.Equal("OK", Site.Text(account.LoginValidate("bob@example.com", "new", null)));
        }

        [Fact]
        public void AccountInfoIsSavedAndShown()
        {
            Site.Member("bob@example.com");
            var account = Site.Controller<AccountController>("bob@example.com");
            // The birth date goes in as yyyy-MM-dd text and comes back as a DateTime in the model
            // of the argument-less AccountInfo view.
            Assert.Equal("OK", Site.Text(account.AccountInfo("Robert", "Tran", "1991-02-03", "robert@example.com")));
            var shown = (SNFramework.Net.SNFramework.DomainServices.Account)((ViewResult)account.AccountInfo()).Model;
            Assert.Equal("Robert", shown.FirstName);
            Assert.Equal(new System.DateTime(1991, 2, 3), shown.BirthDate);
            Assert.Equal("robert@example.com", shown.Email);
        }

        [Fact]
        public void RoleFilterLetsOnlyItsRoleThrough()
        {
            Site.Member("admin@example.com", "Admin");
            Site.Member("bob@example.com");
            var filter = new UserInRoleAttribute("Admin");
            foreach (var user in new[] { "admin@example.com", "bob@example.com" })
            {
                // Each user gets a mocked context whose User is a CustomPrincipal. The filter
                // leaves Result null for the Admin and sets a redirect for bob.
                var http = new Mock<HttpContextBase>();
                http.Setup(h => h.User).Returns(new CustomPrincipal(new GenericIdentity(user)));
                var context = new ActionExecutingContext { HttpContext = http.Object };
                filter.OnActionExecuting(context);
                Assert.Equal(user == "bob@example.com", context.Result is RedirectResult);
            }
        }

        [Fact]
        public void RequiresSSLSendsRemotePlainRequestsToHttps()
        {
            foreach (bool local in new[] { true, false })
            {
                var http = new Mock<HttpContextBase>();
                http.Setup(h => h.Request.IsLocal).Returns(local);
                http.Setup(h => h.Request.Url).Returns(new Uri("http://welrinix.test:8080/Account/Login?x=1"));
                var context = new ActionExecutingContext { HttpContext = http.Object };
                new RequiresSSLAttribute().OnActionExecuting(context);
                Assert.Equal(local ? null : "https://welrinix.test/Account/Login?x=1", (context.Result as RedirectResult)?.Url);
            }
        }
    }
}
