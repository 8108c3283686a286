/*
 * Reads and writes rows of the Accounts table through DBHelper. Each lookup runs the shared SELECT
 * with one parameter and hands the resulting table to Read, which maps its first row or gives
 * null. SaveAccount inserts or updates depending on AccountID.
 */
using System;
using System.Data;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class AccountRepository : IAccountRepository
    {
        private const string Select = "SELECT AccountID, Username, Password, Email, FirstName, LastName, BirthDate, EmailVerified, Role FROM Accounts WHERE ";

        public Account GetAccountByEmail(string email)
        {
            return Read(DBHelper.Query(Select + "Email = @p0", email));
        }

        public Account GetAccountByUsername(string username)
        {
            return Read(DBHelper.Query(Select + "Username = @p0", username));
        }

        public Account GetAccountByID(int? accountID)
        {
            return Read(DBHelper.Query(Select + "AccountID = @p0", accountID));
        }

        /// <summary>
        /// Inserts an account whose AccountID is 0 (and sets the new id); updates the others.
        /// </summary>
        public void SaveAccount(Account account)
        {
            // One array serves both statements: the insert names @p0 to @p7, and the update also
            // uses the trailing AccountID as @p8.
            object[] values = { account.Username, account.Password, account.Email, account.FirstName, account.LastName, account.BirthDate, account.EmailVerified, account.Role, account.AccountID };
            // An id of 0 marks an unsaved account; the SCOPE_IDENTITY value is the new key,
            // converted and written back so the caller's object then holds it.
            if (account.AccountID == 0)
                account.AccountID = Convert.ToInt32(DBHelper.Scalar("INSERT INTO Accounts (Username, Password, Email, FirstName, LastName, BirthDate, EmailVerified, Role) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7); SELECT SCOPE_IDENTITY()", values));
            else
                DBHelper.Execute("UPDATE Accounts SET Username = @p0, Password = @p1, Email = @p2, FirstName = @p3, LastName = @p4, BirthDate = @p5, EmailVerified = @p6, Role = @p7 WHERE AccountID = @p8", values);
        }

        /// <summary>
        /// Only the first row is read. A null string column stays null through the as casts, and a
        /// null BirthDate gives a null DateTime?. EmailVerified goes through Convert.ToBoolean, so
        /// a stored 1 becomes true and 0 becomes false.
        /// </summary>
        private static Account Read(DataTable table)
        {
            if (table.Rows.Count == 0)
                return null;
            DataRow row = table.Rows[0];
            return new Account
            {
                AccountID = Convert.ToInt32(row["AccountID"]),
                Username = row["Username"] as string,
                Password = row["Password"] as string,
                Email = row["Email"] as string,
                FirstName = row["FirstName"] as string,
                LastName = row["LastName"] as string,
                BirthDate = row["BirthDate"] as DateTime?,
                EmailVerified = Convert.ToBoolean(row["EmailVerified"]),
                Role = row["Role"] as string
            };
        }
    }
}
