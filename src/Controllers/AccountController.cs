/*
 * Handles account actions: sign-in and sign-out, registration, email verification, password
 * recovery and change, and profile edits, answering AJAX posts with short text replies and plain
 * GETs with views. Sign-in compares the string code from accountServices.Login against
 * SysCodeReturn names and, on success, issues a forms authentication cookie. Password recovery
 * takes two requests in order: ForgetPassword mails an encrypted token, and ResetPassword later
 * decrypts it and writes the new hash. Most other actions load the signed-in user's Account from
 * accountRepository by User.Identity.Name, change it, and save it back through the repository or
 * accountServices.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Security.Principal;
using System.Web.Security;
using WELRINIX.ExtensionClass;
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
    /// <summary>
    /// HandleError lets MVC render the shared Error view for exceptions that escape an action, when
    /// custom errors are enabled.
    /// </summary>
    [RequiresSSL]
    [HandleError]
    public class AccountController : Controller
    {
        IAccountService accountServices;
        IAccountRepository accountRepository;
        /// <summary>
        /// Both dependencies are supplied by whatever constructs the controller and are kept for
        /// the controller's lifetime.
        /// </summary>
        public AccountController(IAccountService _accountServices, IAccountRepository _accountRepository)
        {
            this.accountServices = _accountServices;
            this.accountRepository = _accountRepository;
        }
        // GET: /Account/Login
        public ActionResult Login()
        {
            return View();
        }
        //Logout and Redirect to Index Action
        public ActionResult Logout()
        {
            // SignOut clears the forms authentication cookie, so the next request is anonymous.
            FormsAuthentication.SignOut();
            return RedirectToAction("Index", "Home");
        }
        //Login Validate
        public ContentResult LoginValidate(string username, string password, string savepassword)
        {
            // Login returns a code string compared against enum names via ToString. Each else-if
            // below calls Login again with the same arguments, so a single request can run it up
            // to four times.
            if (this.accountServices.Login(username, password) == SysCodeReturn.Connect_Database_Faild.ToString())
            {
                return Content("Server is busy! Try to login later");
            }
            else if (this.accountServices.Login(username, password) == SysCodeReturn.Login_Faild.ToString())
            {
                return Content("Login fail! Maybe account or password is not correct/exists!. Please,try again");
            }
            else if (this.accountServices.Login(username, password) == SysCodeReturn.Login_Successfull.ToString())
            {
                // The cookie checked here is the one that came in with this request, possibly from
                // an earlier sign-in, so HttpContext.User is set from that old ticket's name and
                // only for the rest of this request.
                if (HttpContext.Request.Cookies[FormsAuthentication.FormsCookieName] != null)
                {
                    FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(HttpContext.Request.Cookies[FormsAuthentication.FormsCookieName].Value);

                    GenericIdentity id = new GenericIdentity(ticket.Name, "Forms");
                    CustomPrincipal prin = new CustomPrincipal(id);

                    HttpContext.User = prin;
                }
                // A checked HTML checkbox with no value attribute posts "on"; passing true makes
                // the auth cookie persist across browser sessions.
                if (savepassword == "on")
                {
                    FormsAuthentication.SetAuthCookie(username, true);
                }
                else
                {
                    FormsAuthentication.SetAuthCookie(username, false);
                }
                // The client tests for the exact text "OK"; every other reply is a message to
                // show.
                return Content("OK");
            }
            else if (this.accountServices.Login(username, password) == SysCodeReturn.VerifyEmail_isNotYet.ToString())
            {
                return Content("Your account has been verified yet! Please , verify your email");
            }
            else
            {
                // Any code not matched above gets the same busy message as a database failure.
                return Content("Server is busy! Try to login later");
            }
        }
        public ActionResult ForgetPassword()
        {
            return View();
        }
        /// <summary>
        /// Fills 8 random bytes and reads them as an unsigned 64-bit number, giving 1 to 20 decimal
        /// digits; for example, bytes all 0x01 give 72340172838076673. The result contains only
        /// digits.
        /// </summary>
        public string GeneratePassword()
        {
            byte[] bytes = new byte[8];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            ulong current = BitConverter.ToUInt64(bytes, 0);
            return current.ToString();
        }
        //ForgetPassword Function
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult ForgetPassword(string email)
        {
            try
            {
                SNFramework.Net.SNFramework.DomainServices.Account account = new Account();
                account = accountRepository.GetAccountByEmail(email);
                // The repository returns null when no account has this email, and the user is told
                // so.
                if (account == null)
                {
                    return Content("No account has this email!");
                }
                string newpassword = GeneratePassword().ToLower();
                // Only this hash goes into the token, while the plain digits go into the email
                // body.
                string encrypted = Cryptography.MD5(newpassword);
                // The new password takes effect only when the mailed link is opened, and only
                // while the password it replaces is still the account's.
                string link = "http://" + SNFramework.Net.SNFramework.Core.Configuration.DOMAIN_NAME + "/Account/ResetPassword/" +
                    Cryptography.Encrypt(account.Username + "\n" + account.Password + "\n" + encrypted, SNFramework.Net.SNFramework.Core.Configuration.KEYENCRYPT);
                // Nothing is written to the repository here, so the account keeps its current
                // password until ResetPassword runs.
                new SNFramework.Net.SNFramework.Services.ConcreteServices.EmailService().SendIndividualEmailsPerRecipient(new string[] { email }, "Recovery password",
                    "You must change password when you recieve new password. Open this link to set it: " + link + " Your new password: " + newpassword);
                return Content("OK");
            }
            catch (Exception ex)
            {
                // Any failure, including a failed mail send, is returned as the exception message
                // text.
                return Content(ex.Message);
            }
        }
        //Reset URL, mailed by ForgetPassword
        public ActionResult ResetPassword(string id)
        {
            try
            {
                // The token fields are split in the order ForgetPassword joined them: username,
                // the stored hash at mail time, then the new hash. A token with fewer fields
                // throws IndexOutOfRangeException, and its message is shown.
                string[] reset = Cryptography.Decrypt(id, SNFramework.Net.SNFramework.Core.Configuration.KEYENCRYPT).Split('\n');
                SNFramework.Net.SNFramework.DomainServices.Account account = accountRepository.GetAccountByUsername(reset[0]);
                if (account.Password != reset[1])
                {
                    ViewData["Message"] = "This link is no longer valid!";
                    return View("Error");
                }
                account.Password = reset[2];
                accountRepository.SaveAccount(account);
                ViewData["Message"] = "Your new password is set!";
                // Success also uses the Error view, which serves as a generic message page.
                return View("Error");
            }
            catch (Exception ex)
            {
                ViewData["Message"] = ex.Message;
                return View("Error");
            }
        }
        //Register
        public ActionResult Register()
        {
            return View();
        }
        //Verification URL
        public ActionResult VerificationEmail(string id)
        {
            try
            {
                string dcrypt = "";
                // If the first decrypt throws, it retries once with "/" appended. An exception
                // from the retry falls through to the outer catch.
                try
                {
                    dcrypt = Cryptography.Decrypt(id, SNFramework.Net.SNFramework.Core.Configuration.KEYENCRYPT);
                }
                catch
                {
                    dcrypt = Cryptography.Decrypt(id+"/", SNFramework.Net.SNFramework.Core.Configuration.KEYENCRYPT);
                }
                SNFramework.Net.SNFramework.DomainServices.Account account = new Account();
                account = accountRepository.GetAccountByUsername(dcrypt);
                // An already verified account is not saved again.
                if (account.EmailVerified == true)
                {
                    ViewData["Message"] = "Your account have already verified!";
                    return View("Error");
                }
                account.EmailVerified = true;
                accountRepository.SaveAccount(account);
                ViewData["Message"] = "Welcome myPlace!";
                return View("Error");
            }
            catch (Exception ex)
            {
                ViewData["Message"] = ex.Message;
                return View("Error");
            }
        }

        //Register Validate
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult Register(PersonInputModel inputModel)
        {
            // The email check runs outside the try, so its exceptions are not turned into a text
            // reply. Replies are "0" when the email is taken, "1" on success, or an exception
            // message.
            if (this.accountServices.EmailInUse(inputModel.Email))
            {
                return Content("0");
            }
            try
            {
                this.accountServices.CreateAccount(inputModel);
                return Content("1");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }
        //Change Password
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult ChangePassword(string oldpassword, string newpassword)
        {
            try
            {
                SNFramework.Net.SNFramework.DomainServices.Account account = new Account();
                // The username comes from the forms cookie, and a missing account ends in the
                // catch with its exception message.
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                // Both sides are MD5 hashes, the same form that ForgetPassword and ResetPassword
                // store.
                if (account.Password != Cryptography.MD5(oldpassword))
                {
                    return Content("Old password is not correct!");
                }
                // The save goes straight through the repository rather than accountServices.
                account.Password = Cryptography.MD5(newpassword);
                accountRepository.SaveAccount(account);
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }
        //Change infomation for account
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult AccountInfo(string firstname,string lastname,string birthday,string email)
        {
            try
            {
                SNFramework.Net.SNFramework.DomainServices.Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                account.FirstName = firstname;
                account.LastName = lastname;
                // DateTime.Parse uses the server's current culture, and an unparseable birthday
                // throws before EditAccount, so nothing is saved.
                account.BirthDate = DateTime.Parse(birthday);
                account.Email = email;
                // Unlike ChangePassword, profile edits are saved through
                // accountServices.EditAccount, not the repository.
                accountServices.EditAccount(account);
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }
        /// <summary>
        /// GET counterpart renders the profile form with the current user's Account as its model,
        /// with no error handling around the lookup.
        /// </summary>
        public ActionResult AccountInfo()
        {
            SNFramework.Net.SNFramework.DomainServices.Account account = new Account();
            account = accountRepository.GetAccountByUsername(User.Identity.Name);
            return View(account);  
        }
    }
}
