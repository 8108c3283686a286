/*
 * Reads friendships from the FriendPairs table through DBHelper. IsFriend counts the pairs that
 * lead from one account to the other. GetFriendsAccountsByUsername joins the member named by user
 * name to the accounts listed as that member's friends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    /// <summary>
    /// Friendships, read both ways; another part of the program makes them.
    /// </summary>
    public class FriendService : IFriendService
    {
        public bool IsFriend(Account account, Account other)
        {
            // A null on either side returns false without a query. The pair must lead from account
            // to other, so a row with AccountID 5 and FriendAccountID 9 makes IsFriend(5, 9) true
            // but not IsFriend(9, 5).
            return account != null && other != null &&
                Convert.ToInt32(DBHelper.Scalar("SELECT COUNT(*) FROM FriendPairs WHERE AccountID = @p0 AND FriendAccountID = @p1", account.AccountID, other.AccountID)) > 0;
        }

        /// <summary>
        /// The friends of the account with that user name, as rows of the friend grid.
        /// </summary>
        public List<FriendInputModel> GetFriendsAccountsByUsername(string username)
        {
            // An unknown user name gives an empty list. FullName puts the last name first, so
            // LastName "B" and FirstName "A" give "B A". A NULL birth date becomes "", otherwise
            // it is written as yyyy-MM-dd.
            return DBHelper.Query("SELECT a.AccountID, a.FirstName, a.LastName, a.Email, a.BirthDate FROM Accounts m " +
                "JOIN FriendPairs f ON f.AccountID = m.AccountID JOIN Accounts a ON a.AccountID = f.FriendAccountID WHERE m.Username = @p0", username)
                .Rows.Cast<DataRow>().Select(row => new FriendInputModel
                {
                    AccountID = Convert.ToInt32(row["AccountID"]),
                    urlShowOnGrid = "/Public/Index/socialnetworkmember/id" + row["AccountID"],
                    FullName = row["LastName"] + " " + row["FirstName"],
                    Email = row["Email"] as string,
                    BirthDate = row["BirthDate"] is DBNull ? "" : ((DateTime)row["BirthDate"]).ToString("yyyy-MM-dd")
                }).ToList();
        }
    }
}
