using System.Security.Principal;
using SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices;

namespace SNFramework.Net.SNFramework.Core
{
    /// <summary>
    /// The signed-in user; its roles are the role of the account with the identity's name.
    /// </summary>
    public class CustomPrincipal : IPrincipal
    {
        public CustomPrincipal(IIdentity identity)
        {
            Identity = identity;
        }

        public IIdentity Identity { get; private set; }

        public bool IsInRole(string role)
        {
            var account = new AccountRepository().GetAccountByUsername(Identity.Name);
            return account != null && account.Role == role;
        }
    }
}
