/*
 * Declares the data access that the site asks for. AccountRepository, ProfileRepository and
 * PrivacyFlagRepository implement these interfaces over DBHelper, and StructureMap pairs each
 * interface with the class of the same name.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IAccountRepository
    {
        Account GetAccountByEmail(string email);
        Account GetAccountByUsername(string username);
        // Null for an unknown id.
        Account GetAccountByID(int? accountID);
        void SaveAccount(Account account);
    }

    public interface IProfileRepository
    {
        Profile GetProfileByAccountUsername(string username);
        string getJob(int profileID);
        string getDiploma(int profileID);
    }

    public interface IPrivacyFlagRepository
    {
        List<PrivacyFlag> getListPrivacyFlag(int profileID);
    }
}
