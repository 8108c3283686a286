/*
 * A member account as stored, with personal details, the MD5 password hash, whether the e-mail
 * address was verified, and the role.
 */
using System;

namespace SNFramework.Net.SNFramework.DomainServices
{
    public class Account
    {
        public int AccountID { get; set; }
        // The e-mail address the account registered with.
        public string Username { get; set; }
        // Cryptography.MD5 of the password.
        public string Password { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? BirthDate { get; set; }
        public bool EmailVerified { get; set; }
        /// <summary>
        /// CustomPrincipal.IsInRole grants a role only when it equals this value exactly.
        /// </summary>
        public string Role { get; set; }
    }
}
