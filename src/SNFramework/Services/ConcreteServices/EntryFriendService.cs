using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class EntryFriendService : IEntryFriendService
    {
        private readonly IFriendService friendService;

        public EntryFriendService(IFriendService friendService)
        {
            this.friendService = friendService;
        }

        /// <summary>
        /// The member's entries of the kind (Photo: photo albums), for the member and the
        /// member's friends; none for anyone else.
        /// </summary>
        public List<AlbumFileInputModel> GetListEntryOnMemberPage(int idMember, int idViewer, MediaParameterTypes type)
        {
            if (idMember != idViewer && !friendService.IsFriend(new Account { AccountID = idMember }, new Account { AccountID = idViewer }))
                return new List<AlbumFileInputModel>();
            return EntryService.ListOf(idMember, type == MediaParameterTypes.Photo ? MediaParameterTypes.PHOTO.ToString() : type.ToString());
        }
    }
}
