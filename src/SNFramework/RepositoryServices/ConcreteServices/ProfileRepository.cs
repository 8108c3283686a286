/*
 * Reads a member's profile from Profiles, joined to Accounts by user name, and reads single
 * columns of it by profile id. The profile id is the account id.
 */
using System;
using System.Data;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class ProfileRepository : IProfileRepository
    {
        /// <summary>
        /// The profile of the account with that user name (an empty one when the account has
        /// none); null for an unknown name.
        /// </summary>
        public Profile GetProfileByAccountUsername(string username)
        {
            // The LEFT JOIN keeps an account that has no Profiles row, and its profile columns
            // then come back as DBNull. An unknown user name gives no row at all.
            DataRow row = DBHelper.Query("SELECT a.AccountID, p.Avatar, p.StatusMarried, p.MyPlace, p.Hobby, p.IMYH, p.IMSKYPE, p.IMMSN FROM Accounts a LEFT JOIN Profiles p ON p.ProfileID = a.AccountID WHERE a.Username = @p0", username).Rows.Cast<DataRow>().FirstOrDefault();
            if (row == null)
                return null;
            // ProfileID comes from the account, so it is set even for an empty profile. String
            // columns read DBNull as null, and StatusMarried gives false both for DBNull and for a
            // stored false.
            return new Profile
            {
                ProfileID = Convert.ToInt32(row["AccountID"]),
                Avatar = row["Avatar"] as string,
                StatusMarried = !(row["StatusMarried"] is DBNull) && Convert.ToBoolean(row["StatusMarried"]),
                MyPlace = row["MyPlace"] as string,
                Hobby = row["Hobby"] as string,
                IMYH = row["IMYH"] as string,
                IMSKYPE = row["IMSKYPE"] as string,
                IMMSN = row["IMMSN"] as string
            };
        }

        /// <summary>
        /// Scalar gives null when no row matches and DBNull when the column is empty; the as cast
        /// turns both into null, and getDiploma works the same way.
        /// </summary>
        public string getJob(int profileID)
        {
            return DBHelper.Scalar("SELECT CurrentJob FROM Profiles WHERE ProfileID = @p0", profileID) as string;
        }

        public string getDiploma(int profileID)
        {
            return DBHelper.Scalar("SELECT Diploma FROM Profiles WHERE ProfileID = @p0", profileID) as string;
        }
    }
}
