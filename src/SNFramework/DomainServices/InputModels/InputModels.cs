using System;
using System.Collections.Generic;

namespace SNFramework.Net.SNFramework.DomainServices.InputModels
{
    public class SearchItemInputModel
    {
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
        public string NameLocation { get; set; }
    }

    /// <summary>
    /// What the register form posts.
    /// </summary>
    public class PersonInputModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? BirthDate { get; set; }
    }

    public class ComboboxInputModel
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class MACAccessPointLocationInputModel
    {
        public int LocationID { get; set; }
        public string MACAddress { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
        public string NameLocation { get; set; }
    }

    public class MarkerInputModel
    {
        public int EntryID { get; set; }
        public string EntryType { get; set; }
        public string Title { get; set; }
        public int AccountID { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
    }

    /// <summary>
    /// The place of an entry, as the create and edit actions hand it to RouterSaveOptionalLocation.
    /// MethodLocation: 0 no place, 1 a system location, 2 a location of the user, 3 an access
    /// point's location (each by LocationID), 4 a new place saved for the user.
    /// </summary>
    public class LocationInputModel
    {
        public int AccountID { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoorZ { get; set; }
        public string CreateDate { get; set; }
        public string Descripttion { get; set; }
        public string ExtendUrlService { get; set; }
        public bool Hidden { get; set; }
        public int LocationID { get; set; }
        public int MethodLocation { get; set; }
        public string NameLocation { get; set; }
        public int TypeLocationID { get; set; }
    }

    /// <summary>
    /// A row of a grid of entries.
    /// </summary>
    public class AlbumFileInputModel
    {
        public int AlbumFileID { get; set; }
        public string urlShowOnGrid { get; set; }
        public string Title { get; set; }
        public string CreateDate { get; set; }
    }

    /// <summary>
    /// A row of the friend grid.
    /// </summary>
    public class FriendInputModel
    {
        public int AccountID { get; set; }
        public string urlShowOnGrid { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string BirthDate { get; set; }
    }

    public class NotificationInputModel
    {
        public int NotificationID { get; set; }
        public string AlertType { get; set; }
        public string Message { get; set; }
        public string CreateDate { get; set; }
    }

    public class CommentInputModel
    {
        public int CommentID { get; set; }
        public int AccountCommentID { get; set; }
        // The entry commented on.
        public int AlbumID { get; set; }
        public string urlShowOnGrid { get; set; }
        public string FullName { get; set; }
        public string CommentBody { get; set; }
        public string CreateDate { get; set; }
    }

    /// <summary>
    /// What notes, albums, videos and links share: title, date, views, what the controllers
    /// add for the page, and the place that the forms post (MethodLocation as in
    /// LocationInputModel; ServiceLocationTypeID the table the place lives in).
    /// </summary>
    public class EntryInputModel
    {
        public string Title { get; set; }
        public string CreateDate { get; set; }
        public int View { get; set; }
        public int Comment { get; set; }
        public int Rate { get; set; }
        public bool isPermitLike { get; set; }
        public bool isComment { get; set; }
        public double XCoord { get; set; }
        public double YCoord { get; set; }
        public double ZCoord { get; set; }
        public int IDLocation { get; set; }
        public int MethodLocation { get; set; }
        public int TypeLocation { get; set; }
        public int ServiceLocationTypeID { get; set; }
    }

    public class NoteInputModel : EntryInputModel
    {
        public int IDNote { get; set; }
        public string Content { get; set; }
        public string PlaceNote { get; set; }
    }

    public class MediaInputModel : EntryInputModel
    {
        public int IDAlbum { get; set; }
        public string Description { get; set; }
        // PHOTO, VIDEO or AUDIO.
        public string MediaType { get; set; }
        // The names of the files uploaded for the album.
        public List<string> ListMedia { get; set; }
        public string PlaceAlbum { get; set; }
        public string UserPost { get; set; }
        public int UserPostID { get; set; }
        public int Vote { get; set; }
    }

    public class VideoInputModel : EntryInputModel
    {
        public int IDVideo { get; set; }
        public string Description { get; set; }
        public string UrlVideo { get; set; }
        public string PlaceVideo { get; set; }
        public string UserPost { get; set; }
        public int UserPostID { get; set; }
        public int Vote { get; set; }
    }

    public class LinkInputModel : EntryInputModel
    {
        public int IDLink { get; set; }
        public string ExtUrlLink { get; set; }
        public string DescriptionLink { get; set; }
        public string PlaceLink { get; set; }
        public string UserPost { get; set; }
        public int UserPostID { get; set; }
        public int Vote { get; set; }
    }
}
