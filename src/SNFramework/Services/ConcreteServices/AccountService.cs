/*
 * Handles sign-in and sign-up against IAccountRepository. Login hashes the password with MD5 and
 * compares it with the stored hash, then reports the outcome as a SysCodeReturn name.
 * CreateAccount stores a member whose user name is the e-mail address. It then queues a
 * verification mail whose link carries that user name, encrypted with Configuration.KEYENCRYPT.
 */
using System;
using SNFramework.Net.SNFramework.Core;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class AccountService : IAccountService
    {
        private readonly IAccountRepository accountRepository;

        public AccountService(IAccountRepository accountRepository)
        {
            this.accountRepository = accountRepository;
        }

        /// <summary>
        /// The checks run in order: database failure, then wrong name or password, then unverified
        /// e-mail. A wrong password therefore never reveals whether the e-mail is verified.
        /// </summary>
        public string Login(string username, string password)
        {
            Account account;
            try
            {
                account = accountRepository.GetAccountByUsername(username);
            }
            catch
            {
                // Any exception from the lookup is reported as this code instead of being thrown.
                return SysCodeReturn.Connect_Database_Faild.ToString();
            }
            // A null password is hashed as the empty string, so it fails the comparison without an
            // exception.
            if (account == null || account.Password != Cryptography.MD5(password ?? ""))
                return SysCodeReturn.Login_Faild.ToString();
            if (!account.EmailVerified)
                return SysCodeReturn.VerifyEmail_isNotYet.ToString();
            return SysCodeReturn.Login_Successfull.ToString();
        }

        public bool EmailInUse(string email)
        {
            return accountRepository.GetAccountByEmail(email) != null;
        }

        /// <summary>
        /// Stores the account, its e-mail not yet verified, and mails the address the link
        /// that verifies it.
        /// </summary>
        public void CreateAccount(PersonInputModel inputModel)
        {
            // Throws before anything is saved.
            if (string.IsNullOrEmpty(inputModel.Email) || string.IsNullOrEmpty(inputModel.Password))
                throw new ArgumentException("Please enter your e-mail and a password.");
            // The user name is the e-mail address, so Login is called with the e-mail.
            var account = new Account
            {
                Username = inputModel.Email,
                Email = inputModel.Email,
                Password = Cryptography.MD5(inputModel.Password),
                FirstName = inputModel.FirstName,
                LastName = inputModel.LastName,
                BirthDate = inputModel.BirthDate,
                Role = "Member"
            };
            accountRepository.SaveAccount(account);
            // Built after SaveAccount; the token is the encrypted Username.
            string link = "http://" + Configuration.DOMAIN_NAME + "/Account/VerificationEmail/" + Cryptography.Encrypt(account.Username, Configuration.KEYENCRYPT);
            // The message is only queued in EmailService.Queue, not sent during this call.
            new EmailService().SendIndividualEmailsPerRecipient(new[] { account.Email }, "Welcome to " + Configuration.SITENAME,
                "Open this link to verify your e-mail: " + link);
        }

        public void EditAccount(Account account)
        {
            // Saved as given, so a changed Password must already be the MD5 form that Login
            // compares against.
            accountRepository.SaveAccount(account);
        }
    }
}
