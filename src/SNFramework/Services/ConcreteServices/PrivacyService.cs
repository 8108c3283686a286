using System.Collections.Generic;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class PrivacyService : IPrivacyService
    {
        private readonly IFriendService friendService;

        public PrivacyService(IFriendService friendService)
        {
            this.friendService = friendService;
        }

        /// <summary>
        /// Whether the viewer may see the owner's profile attribute: the owner always; others
        /// as the attribute's flag says, everyone when it has none.
        /// </summary>
        public bool ShouldShow(int attribute, Account owner, Account viewer, List<PrivacyFlag> flags)
        {
            if (viewer != null && viewer.AccountID == owner.AccountID)
                return true;
            PrivacyFlag flag = flags.FirstOrDefault(f => f.AttributeID == attribute);
            if (flag == null || flag.Level == PrivacyFlag.Everyone)
                return true;
            return flag.Level == PrivacyFlag.Friends && friendService.IsFriend(owner, viewer);
        }
    }
}
