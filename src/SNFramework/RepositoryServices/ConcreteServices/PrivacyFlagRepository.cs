/*
 * Loads the privacy flags stored for one profile, with one PrivacyFlag for each row of
 * PrivacyFlags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class PrivacyFlagRepository : IPrivacyFlagRepository
    {
        public List<PrivacyFlag> getListPrivacyFlag(int profileID)
        {
            // A profile with no rows yields an empty list, not null. Each column goes through
            // Convert.ToInt32, so a stored Level of 1, for example, compares equal to
            // PrivacyFlag.Friends.
            return DBHelper.Query("SELECT ProfileID, AttributeID, Level FROM PrivacyFlags WHERE ProfileID = @p0", profileID).Rows.Cast<DataRow>().Select(row => new PrivacyFlag
            {
                ProfileID = Convert.ToInt32(row["ProfileID"]),
                AttributeID = Convert.ToInt32(row["AttributeID"]),
                Level = Convert.ToInt32(row["Level"])
            }).ToList();
        }
    }
}
