// Namespaces that the site's files import and from which they use nothing.
namespace SNFramework.Net.SNFramework.Core.AbstractServices
{
}

namespace SNFramework.Net.SNFramework.Services.Mail
{
}

namespace SNFramework.Net.SNFramework.RepositoryServices.DBContext.Entities
{
}

namespace WELRINIX.CustomAttribute
{
}
