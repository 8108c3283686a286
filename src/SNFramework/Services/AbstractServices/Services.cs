/*
 * Declares the contracts of the service layer: accounts, places, notes, media albums, videos,
 * links, likes and comments, friendships, privacy, member pages and notifications. The concrete
 * classes hold no state of their own between calls; each call reads or writes the database
 * directly. Notes, albums and links are stored as rows of one Entries table. The entry id they
 * hand out is the same id that IThaoTacTrenEntryService uses to count likes, comments and views.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;

namespace SNFramework.Net.SNFramework.Services.AbstractServices
{
    public interface IAccountService
    {
        // The name of a SysCodeReturn.
        string Login(string username, string password);
        /// <summary>
        /// True when an account already holds this e-mail; CreateAccount does not test this itself,
        /// so callers check first.
        /// </summary>
        bool EmailInUse(string email);
        void CreateAccount(PersonInputModel inputModel);
        void EditAccount(Account account);
    }

    public interface ILocationService
    {
        /// <summary>
        /// Nearest first to the given point, ranked by squared distance.
        /// </summary>
        List<ComboboxInputModel> getListSysLocation(double coordX, double coordY, double coordZ);
        List<ComboboxInputModel> getListUserLocation(Account account, double coordX, double coordY, double coordZ);
        List<ComboboxInputModel> getListTypeLocation();
        /// <summary>
        /// MethodLocation decides whether an existing place is named, a new user place is saved, or
        /// no place is given (null).
        /// </summary>
        RouterServiceLocationObject RouterSaveOptionalLocation(LocationInputModel inputModel);
        /// <summary>
        /// Null when the connected access point's MAC is not on record.
        /// </summary>
        MACAccessPointLocationInputModel getCurrentMACAccessPoint();
        /// <summary>
        /// Filter lists entry kinds separated by commas; an empty filter shows every kind.
        /// </summary>
        List<MarkerInputModel> GetListMarkerInRange(double minCoordX, double minCoordY, double minCoordZ, double maxCoordX, double maxCoordY, double maxCoordZ, string filter, Account account);
    }

    public interface INoteService
    {
        void CreateNote(NoteInputModel inputModel, int accountID);
        void EditNote(NoteInputModel inputModel);
        ExtNoteModel getDefaultNoteByUserID(int accountID);
        ExtNoteModel GetNote(int idNote);
        int getUserPostID(int idNote);
        List<AlbumFileInputModel> GetMyNoteList(int accountID);
    }

    public interface IMediaService
    {
        /// <summary>
        /// Each call yields a number that no earlier call returned, for naming an uploaded file.
        /// </summary>
        int getFileNameGenerate();
        void CreateAlbumMedia(MediaInputModel inputModel, int accountID, MediaParameterTypes type);
        void SaveAlbumMedia(MediaInputModel inputModel);
        List<AlbumFileInputModel> getListAlbumByUserID(int accountID, MediaParameterTypes type);
        MediaInputModel getDefaultAlbumByUserID(int accountID, MediaParameterTypes type);
        int getUserPostID(int idAlbum);
        MediaInputModel getAlbum(int idAlbum);
        /// <summary>
        /// Gives the album itself, with ListMedia filled in.
        /// </summary>
        MediaInputModel getListMediaInAlbum(int idAlbum);
    }

    public interface IVideoService
    {
        void CreateVideo(VideoInputModel inputModel, int accountID);
        void EditVideo(VideoInputModel inputModel);
        VideoInputModel getDefaultVideoByUserID(int accountID);
        VideoInputModel GetVideo(int idVideo);
        int getUserPostID(int idVideo);
        List<AlbumFileInputModel> GetMyVideoList(int accountID);
    }

    public interface ILinkService
    {
        void CreateLink(LinkInputModel inputModel, int accountID);
        void EditLink(LinkInputModel inputModel);
        LinkInputModel getDefaultLinkByUserID(int accountID);
        LinkInputModel GetLink(int idLink);
        int getUserPostID(int idLink);
        List<AlbumFileInputModel> GetMyLinkList(int accountID);
    }

    /// <summary>
    /// Likes, comments and views of any entry.
    /// </summary>
    public interface IThaoTacTrenEntryService
    {
        void CreateLike(int idEntry, int accountID);
        /// <summary>
        /// True while the account has not yet liked the entry.
        /// </summary>
        bool isPermitLiked(int idEntry, int accountID);
        int SumLikeOfEntry(int idEntry);
        void IncreaseView(int idEntry);
        /// <summary>
        /// True for the entry's owner and for accounts in the owner's friend list.
        /// </summary>
        bool isPermitCommented(int idEntry, int accountID);
        void CreateComment(CommentInputModel inputModel);
        List<CommentInputModel> getListComment(int idEntry);
        /// <summary>
        /// Takes an entry id and gives that entry's newest comment.
        /// </summary>
        CommentInputModel getComment(int idEntry);
        int getSumOfComment(int idEntry);
    }

    public interface IFriendService
    {
        /// <summary>
        /// Checked in one direction only, from account to other.
        /// </summary>
        bool IsFriend(Account account, Account other);
        List<FriendInputModel> GetFriendsAccountsByUsername(string username);
    }

    public interface IPrivacyService
    {
        bool ShouldShow(int attribute, Account owner, Account viewer, List<PrivacyFlag> flags);
    }

    public interface IEntryFriendService
    {
        List<AlbumFileInputModel> GetListEntryOnMemberPage(int idMember, int idViewer, MediaParameterTypes type);
    }

    public interface IAlertService
    {
        /// <summary>
        /// An empty alertType gives every kind.
        /// </summary>
        List<NotificationInputModel> getListNotification_objModel(int accountID, string alertType);
        List<NotificationInputModel> getListNotification(int accountID);
        /// <summary>
        /// Takes the ids to mark read as one comma-separated text.
        /// </summary>
        void SaveNotifcation(string arrIdNotification);
    }
}
