using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext.Entities;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Core.Utilities;
using WELRINIX.CustomAttribute;
using log4net;
using SNFramework.Net.SNFramework.DomainServices;
using WELRINIX.Properties;
using System.IO;

using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.Core.ConcreteServices;

namespace WELRINIX.Controllers
{
    /// <summary>
    /// Apart from the six view actions in the Index region, every public action carries a POST-only
    /// verb attribute. All state is held in the injected services; the controller keeps nothing
    /// between requests.
    /// </summary>
    public class EntryController : Controller
    {
        /// <summary>
        /// Used for every account lookup: by user name for the signed-in caller and by ID for an
        /// entry's author.
        /// </summary>
        IAccountRepository accountRepository;
        /// <summary>
        /// Note storage, default-note lookup and poster-ID lookup by note ID.
        /// </summary>
        private INoteService noteService;
        /// <summary>
        /// Album storage, poster-ID lookup and the number used to build uploaded file names.
        /// </summary>
        private IMediaService mediaService;
        private IVideoService videoService;
        private ILinkService linkService;
        /// <summary>
        /// Shared by all entry kinds for comment totals, like totals, like and comment permission
        /// checks, view counting, and creating likes and comments; calls are keyed only by the
        /// entry's integer ID.
        /// </summary>
        private IThaoTacTrenEntryService thaoTacTrenEntryService;
        /// <summary>
        /// Stores the optional place attached to an entry; each create and edit action calls it
        /// before the entry service.
        /// </summary>
        private ILocationService locationService;

        /// <summary>
        /// Each argument is stored as given and used by the actions below without null checks.
        /// </summary>
        public EntryController(INoteService _noteService, IMediaService _mediaService, IVideoService _videoService, ILinkService _linkService, IAccountRepository _accountReposiroty, IThaoTacTrenEntryService _thaoTacTrenEntryService, ILocationService _locationService)
        {
            noteService = _noteService;
            mediaService = _mediaService;
            videoService = _videoService;
            linkService = _linkService;
            accountRepository = _accountReposiroty;
            thaoTacTrenEntryService = _thaoTacTrenEntryService;
            locationService = _locationService;

        }

        // GET: /Entry/

        #region Index
        public ActionResult Notes()
        {
            // Each of these actions returns the view named after the action, with no model and no
            // data lookup.
            return View();
        }
        public ActionResult Photo()
        {
            return View();
        }
        public ActionResult Film()
        {
            return View();
        }
        public ActionResult Audio()
        {
            return View();
        }
        public ActionResult Video()
        {
            return View();
        }
        public ActionResult Link()
        {
            return View();
        }
        #endregion Index


        #region Notes
        /// <summary>
        /// Request validation is switched off for this action, so posted fields such as the note
        /// text may contain HTML markup without the request being rejected.
        /// </summary>
        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult CreateNote(NoteInputModel noteModel)
        {
            // Any exception ends in Content(ex.Message), so the caller gets the message text
            // instead of "OK". If the account lookup gives null, the first acc.AccountID access
            // throws and that message is what is returned.
            try
            {
                // The new Account is replaced at once by the repository result; only the looked-up
                // instance is used.
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);


                // The location mirrors the note: PlaceNote becomes both description and name, the
                // posted IDLocation is passed as LocationID unchanged, and ExtendUrlService is set
                // to an empty string.
                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = acc.AccountID;
                locationInput.CoordX = noteModel.XCoord;
                locationInput.CoordY = noteModel.YCoord;
                locationInput.CoorZ = noteModel.ZCoord;
                // ToShortDateString formats with the server's current culture, so the stored text
                // depends on that culture.
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = noteModel.PlaceNote;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = noteModel.IDLocation;
                locationInput.MethodLocation = noteModel.MethodLocation;
                locationInput.NameLocation = noteModel.PlaceNote;
                locationInput.TypeLocationID = noteModel.TypeLocation;
                // A null result leaves the note with the IDLocation and ServiceLocationTypeID it
                // was posted with.
                RouterServiceLocationObject lo = locationService.RouterSaveOptionalLocation(locationInput);

                if (lo != null)
                {   
                    // The location service's ID replaces the posted one, so the note is linked to
                    // the record that service returned.
                    noteModel.IDLocation = lo.LocationID;
                    noteModel.ServiceLocationTypeID = lo.ServiceLocationTypeID;
                }

                // Runs after the location step, so the note carries the updated location fields. A
                // failure here is not followed by any undo of the location saved above.
                noteService.CreateNote(noteModel, acc.AccountID);
                return Content("OK");

            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        [ValidateInput(false)]
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ContentResult EditNote(NoteInputModel noteModel)
        {

            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);
                // Ownership check: the note's recorded poster must equal the current account.
                // Otherwise a fixed text comes back with status 200, and neither the location nor
                // the note is saved.
                if (noteService.getUserPostID(noteModel.IDNote) != acc.AccountID)
                    return Content("You can edit only your own entries!");


                // Same location build as CreateNote; CreateDate is set to today on every edit as
                // well.
                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = acc.AccountID;
                locationInput.CoordX = noteModel.XCoord;
                locationInput.CoordY = noteModel.YCoord;
                locationInput.CoorZ = noteModel.ZCoord;
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = noteModel.PlaceNote;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = noteModel.IDLocation;
                locationInput.MethodLocation = noteModel.MethodLocation;
                locationInput.NameLocation = noteModel.PlaceNote;
                locationInput.TypeLocationID = noteModel.TypeLocation;
                RouterServiceLocationObject lo = locationService.RouterSaveOptionalLocation(locationInput);

                if (lo != null)
                {
                    noteModel.IDLocation = lo.LocationID;
                    noteModel.ServiceLocationTypeID = lo.ServiceLocationTypeID;
                }

                // Only the model is passed; the account is used above for the check and the
                // location, not by EditNote.
                noteService.EditNote(noteModel);
                return Content("OK");

            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }

        }

        /// <summary>
        /// Loads the signed-in user's default note as given by getDefaultNoteByUserID, then fills
        /// in author, totals, flags and rate before returning it as JSON.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadNoteDefault()
        {
            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);

                ExtNoteModel noteModel = new ExtNoteModel();

                // The service result replaces the new ExtNoteModel. If it is null, the next line
                // throws and the catch turns that into a 404.
                noteModel = noteService.getDefaultNoteByUserID(acc.AccountID);
                noteModel.Author = acc.LastName + " " + acc.FirstName;
                noteModel.AuthorID = acc.AccountID;
                // Comment and like totals are looked up by IDNote in the shared entry service.
                noteModel.Comment = thaoTacTrenEntryService.getSumOfComment(noteModel.IDNote);
                noteModel.Votes = thaoTacTrenEntryService.SumLikeOfEntry(noteModel.IDNote);
                noteModel.isPermitLike = isPermitLike(noteModel.IDNote);
                // Rate combines the stored View with the like total just read; see RationalFunc
                // for the mapping.
                noteModel.Rate = RationalFunc(noteModel.View, noteModel.Votes);
                noteModel.isComment = isPermitComment(noteModel.IDNote);
                return Json(noteModel);
            }
            catch
            {
                // Every failure, whatever its cause, is reported as HTTP 404, and the caught
                // exception is not kept.
                throw new HttpException(404, "Error");
            }
        }

        /// <summary>
        /// Loads any note by ID, not only the caller's own. The author shown comes from the note's
        /// recorded poster, not from the signed-in user.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetContentNote(int idNote)
        {
            try
            {
                Account user = new Account();
                // The author account is fetched through the poster ID stored for this note.
                user = accountRepository.GetAccountByID(noteService.getUserPostID(idNote));
                ExtNoteModel noteModel = new ExtNoteModel();

                noteModel = noteService.GetNote(idNote);
                noteModel.Author = user.LastName + " " + user.FirstName;
                noteModel.AuthorID = user.AccountID;
                noteModel.isComment = isPermitComment(noteModel.IDNote);
                noteModel.Comment = thaoTacTrenEntryService.getSumOfComment(noteModel.IDNote);
                noteModel.Votes = thaoTacTrenEntryService.SumLikeOfEntry(idNote);
                noteModel.isPermitLike = isPermitLike(noteModel.IDNote);
                // View and Rate are set from the model as loaded, so the JSON does not include the
                // view counted on the next line.
                noteModel.Rate = RationalFunc(noteModel.View, noteModel.Votes);

                // Each successful load adds one view. The call comes after all reads, so an
                // exception earlier means no view is recorded.
                thaoTacTrenEntryService.IncreaseView(idNote);

                return Json(noteModel);
            }
            catch (Exception ex)
            {
                // Unlike the default-load and list actions, failures here come back as plain text
                // with a normal status.
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// Answers a grid paging request: page is 1-based and rows is the page size. Rows are
        /// ordered by CreateDate descending.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetListNoteByUser(string sidx, string sord, int page, int rows, string search)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);


                // The owner comes from the signed-in user, so each caller only ever pages their
                // own notes.
                var albums = noteService.GetMyNoteList(account.AccountID).AsQueryable();

                // pageIndex is zero-based; for example, page 3 gives index 2.
                var pageIndex = Convert.ToInt32(page) - 1;
                var pageSize = rows;
                var totalRecords = albums.Count();
                // Example: 23 records with rows = 10 gives 2.3, rounded up to 3 pages. With 0
                // records, totalPages is 0.
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                // Page 3 with rows = 10 skips 20 and takes up to 10. A page past the end gives an
                // empty rows array, and page 0 gives a negative skip, which Skip treats as
                // skipping nothing.
                var result = albums.OrderByDescending(ab => ab.CreateDate).Skip(pageIndex * pageSize).Take(pageSize);

                // Grid result shape: total pages, the requested page, the record count, and rows
                // that each have an id plus a cell array holding ID, grid URL, title and creation
                // date in that order. Note items use the members AlbumFileID and urlShowOnGrid, so
                // all four list actions build identical rows.
                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows =
                    result.Select(ab => new
                    {
                        i = ab.AlbumFileID,
                        cell = new string[] { ab.AlbumFileID.ToString(), ab.urlShowOnGrid, ab.Title, ab.CreateDate }
                    }).ToArray()
                };

                return Json(jsonData);
            }
            catch
            {
                // Any failure while building the page becomes HTTP 404.
                throw new HttpException(404, "Error");
            }

        }
        #endregion

        #region Media
        /// <summary>
        /// Saves an uploaded image under a generated name and returns that name with its extension.
        /// There is no try block, so exceptions leave the action unhandled.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public string UploadPhoTo(HttpPostedFileBase fileData)
        {
            // The name is the configured template prefix followed by the number from the media
            // service; for example, the prefix plus 57 gives the prefix followed by "57".
            int fileNameGenerate = mediaService.getFileNameGenerate();
            string filename = Settings.Default.TempalteFilenamePhoto + fileNameGenerate.ToString();
            string sFolder = Settings.Default.FolderUploadPhoto;
            // Kept when the uploaded name has no extension or its MIME type is not an image type.
            string sExtension = ".jpg";

            // A zero-length upload skips the save, yet the generated name and default extension
            // are still returned. A null fileData throws a NullReferenceException here.
            if (fileData.ContentLength > 0)
            {
                sExtension = GetMediaExtension(fileData.FileName, "image/", sExtension);
                // sFolder is reused: it starts as the configured virtual folder and becomes the
                // physical path from Server.MapPath plus the generated file name and extension.
                sFolder = Path.Combine(Server.MapPath(sFolder), filename + sExtension);
                fileData.SaveAs(sFolder);
            }

            return filename + sExtension;
        }

        /// <summary>
        /// Same flow as UploadPhoTo, using the video settings, a ".mp4" default and the "video/"
        /// MIME prefix.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public string UploadVideo(HttpPostedFileBase fileData)
        {
            int fileNameGenerate = mediaService.getFileNameGenerate();
            string filename = Properties.Settings.Default.TempalteFilenameVideo + fileNameGenerate.ToString();
            string sFolder = Properties.Settings.Default.FolderUploadVideo;
            string sExtension = ".mp4";

            if (fileData.ContentLength > 0)
            {
                sExtension = GetMediaExtension(fileData.FileName, "video/", sExtension);
                sFolder = Path.Combine(Server.MapPath(sFolder), filename + sExtension);
                fileData.SaveAs(sFolder);
            }

            return filename + sExtension;
        }

        /// <summary>
        /// Same flow as UploadPhoTo, using the audio settings, a ".mp3" default and the "audio/"
        /// MIME prefix.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public string UploadAudio(HttpPostedFileBase fileData)
        {
            int fileNameGenerate = mediaService.getFileNameGenerate();
            string filename = Properties.Settings.Default.TempalteFilenameAudio + fileNameGenerate.ToString();
            string sFolder = Properties.Settings.Default.FolderUploadAudio;
            string sExtension = ".mp3";

            if (fileData.ContentLength > 0)
            {
                sExtension = GetMediaExtension(fileData.FileName, "audio/", sExtension);
                sFolder = Path.Combine(Server.MapPath(sFolder), filename + sExtension);
                fileData.SaveAs(sFolder);
            }

            return filename + sExtension;
        }

        /// <summary>
        /// Keeps the client's extension, with its case unchanged, only when MimeMapping maps the
        /// file name to a type starting with mediaPrefix, ignoring case. Example: "clip.MOV" with
        /// "video/" maps to a video type and returns ".MOV". An unrecognised extension maps to
        /// application/octet-stream and returns the default, as does a name with no extension.
        /// </summary>
        private static string GetMediaExtension(string fileName, string mediaPrefix, string defaultExtension)
        {
            string extension = Path.GetExtension(fileName);
            if (!string.IsNullOrEmpty(extension) && MimeMapping.GetMimeMapping(fileName).StartsWith(mediaPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return extension;
            }
            return defaultExtension;
        }


        /// <summary>
        /// Same location step as the note actions, using PlaceAlbum, then maps MediaType to the
        /// enum before creating the album.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ContentResult CreateAlbum(MediaInputModel inputModel)
        {
            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);

                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = acc.AccountID;
                locationInput.CoordX = inputModel.XCoord;
                locationInput.CoordY = inputModel.YCoord;
                locationInput.CoorZ = inputModel.ZCoord;
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = inputModel.PlaceAlbum;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = inputModel.IDLocation;
                locationInput.MethodLocation = inputModel.MethodLocation;
                locationInput.NameLocation = inputModel.PlaceAlbum;
                locationInput.TypeLocationID = inputModel.TypeLocation;
                RouterServiceLocationObject lo = locationService.RouterSaveOptionalLocation(locationInput);

               
                        if (lo != null)
                        {
                            inputModel.IDLocation = lo.LocationID;
                            inputModel.ServiceLocationTypeID = lo.ServiceLocationTypeID;
                        }


                // MediaType must equal "PHOTO", "VIDEO" or "AUDIO" exactly, and the comparison is
                // case-sensitive. Any other value, including null, is passed on as NONE.
                MediaParameterTypes type = MediaParameterTypes.NONE;
                        if (inputModel.MediaType == "PHOTO")
                            type = MediaParameterTypes.PHOTO;
                        if (inputModel.MediaType == "VIDEO")
                            type = MediaParameterTypes.VIDEO;
                        if (inputModel.MediaType == "AUDIO")
                            type = MediaParameterTypes.AUDIO;


                        // Runs only after the location result has been copied in, so the album is
                        // created with the final location fields.
                        mediaService.CreateAlbumMedia(inputModel, acc.AccountID, type);
                    
                    return Content("OK");
                
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ContentResult EditAlbum(MediaInputModel inputModel)
        {
            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);
                // Ownership check by the album's poster ID, as in EditNote. MediaType is not
                // mapped here, so SaveAlbumMedia receives only the model.
                if (mediaService.getUserPostID(inputModel.IDAlbum) != acc.AccountID)
                    return Content("You can edit only your own entries!");

                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = acc.AccountID;
                locationInput.CoordX = inputModel.XCoord;
                locationInput.CoordY = inputModel.YCoord;
                locationInput.CoorZ = inputModel.ZCoord;
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = inputModel.PlaceAlbum;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = inputModel.IDLocation;
                locationInput.MethodLocation = inputModel.MethodLocation;
                locationInput.NameLocation = inputModel.PlaceAlbum;
                locationInput.TypeLocationID = inputModel.TypeLocation;
                RouterServiceLocationObject lo = locationService.RouterSaveOptionalLocation(locationInput);

                if (lo != null)
                {
                    inputModel.IDLocation = lo.LocationID;
                    inputModel.ServiceLocationTypeID = lo.ServiceLocationTypeID;
                }

                mediaService.SaveAlbumMedia(inputModel);

                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// Same paging and row shape as GetListNoteByUser, with the caller's albums filtered by the
        /// mapped media type.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]//GET album media show gridview on
        public ActionResult GetListAlbumByUser(string sidx, string sord, int page, int rows, string search, string MediaType)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);


                // The same case-sensitive mapping as CreateAlbum; an unmatched value asks the
                // service for NONE.
                MediaParameterTypes paraType = MediaParameterTypes.NONE;
                if (MediaType == "PHOTO")
                    paraType = MediaParameterTypes.PHOTO;
                if (MediaType == "VIDEO")
                    paraType = MediaParameterTypes.VIDEO;
                if (MediaType == "AUDIO")
                    paraType = MediaParameterTypes.AUDIO;

                var albums = mediaService.getListAlbumByUserID(account.AccountID, paraType).AsQueryable();

                var pageIndex = Convert.ToInt32(page) - 1;
                var pageSize = rows;
                var totalRecords = albums.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                var result = albums.OrderByDescending(ab => ab.CreateDate).Skip(pageIndex * pageSize).Take(pageSize);

                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows =
                    result.Select(ab => new
                    {
                        i = ab.AlbumFileID,
                        cell = new string[] { ab.AlbumFileID.ToString(), ab.urlShowOnGrid, ab.Title, ab.CreateDate }
                    }).ToArray()
                };

                return Json(jsonData);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }

        }

        /// <summary>
        /// Loads the signed-in user's default album of the given media type. Unlike
        /// LoadVideoDefault and LoadLinkDefault, it records no view.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult LoadAlbumDefault(string MediaType)
        {
            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);


                MediaParameterTypes paraType = MediaParameterTypes.NONE;
                if (MediaType == "PHOTO")
                    paraType = MediaParameterTypes.PHOTO;
                if (MediaType == "VIDEO")
                    paraType = MediaParameterTypes.VIDEO;
                if (MediaType == "AUDIO")
                    paraType = MediaParameterTypes.AUDIO;

                MediaInputModel albumModel = new MediaInputModel();

                // A null album from the service makes the next line throw, and the catch turns
                // that into a 404.
                albumModel = mediaService.getDefaultAlbumByUserID(acc.AccountID, paraType);
                albumModel.UserPost = acc.LastName + " " + acc.FirstName;
                albumModel.Comment = thaoTacTrenEntryService.getSumOfComment(albumModel.IDAlbum);
                albumModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(albumModel.IDAlbum);
                albumModel.UserPostID = acc.AccountID;
                albumModel.isPermitLike = isPermitLike(albumModel.IDAlbum);
                albumModel.Rate = RationalFunc(albumModel.View, albumModel.Vote);
                albumModel.isComment = isPermitComment(albumModel.IDAlbum);

                return Json(albumModel);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }
        }

        [AcceptVerbsAttribute(HttpVerbs.Post)]//GET content album again when click to image or item from list album
        public ActionResult GetContentAlbum(int idAlbum)
        {
            try
            {
                Account user = new Account();
                // The author is the album's recorded poster, so any album can be opened by ID.
                user = accountRepository.GetAccountByID(mediaService.getUserPostID(idAlbum));

                MediaInputModel albumModel = new MediaInputModel();

                albumModel = mediaService.getAlbum(idAlbum);

                albumModel.UserPost = user.LastName + " " + user.FirstName;
                albumModel.Comment = thaoTacTrenEntryService.getSumOfComment(albumModel.IDAlbum);
                albumModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(idAlbum);
                albumModel.UserPostID = user.AccountID;
                albumModel.isPermitLike = isPermitLike(albumModel.IDAlbum);
                albumModel.Rate = RationalFunc(albumModel.View, albumModel.Vote);
                // Runs after Rate is computed, so the returned View and Rate exclude this view.
                // isPermitComment is still read afterwards.
                thaoTacTrenEntryService.IncreaseView(idAlbum);
                albumModel.isComment = isPermitComment(albumModel.IDAlbum);
                return Json(albumModel);
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// Returns the album with its media from getListMediaInAlbum. Unlike GetContentAlbum, it
        /// sets neither UserPostID nor isPermitLike and records no view.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetListMediaInAlbum(int idAlbum)
        {
            try
            {
                Account user = new Account();
                user = accountRepository.GetAccountByID(mediaService.getUserPostID(idAlbum));
                MediaInputModel albumModel = new MediaInputModel();

                // The model from the service replaces the new instance; the fields below are
                // filled in on that result.
                albumModel = mediaService.getListMediaInAlbum(idAlbum);

                albumModel.UserPost = user.LastName + " " + user.FirstName;
                albumModel.Comment = thaoTacTrenEntryService.getSumOfComment(albumModel.IDAlbum);
                albumModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(idAlbum);
                albumModel.Rate = RationalFunc(albumModel.View, albumModel.Vote);
                albumModel.isComment = isPermitComment(albumModel.IDAlbum);
                return Json(albumModel);
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }
        #endregion

        #region Video
        /// <summary>
        /// Same location step and ordering as CreateNote, using PlaceVideo, then saves through the
        /// video service with the caller's account ID.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ContentResult CreateVideo(VideoInputModel inputModel)
        {
            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);

                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = acc.AccountID;
                locationInput.CoordX = inputModel.XCoord;
                locationInput.CoordY = inputModel.YCoord;
                locationInput.CoorZ = inputModel.ZCoord;
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = inputModel.PlaceVideo;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = inputModel.IDLocation;
                locationInput.MethodLocation = inputModel.MethodLocation;
                locationInput.NameLocation = inputModel.PlaceVideo;
                locationInput.TypeLocationID = inputModel.TypeLocation;
                RouterServiceLocationObject lo = locationService.RouterSaveOptionalLocation(locationInput);

                if (lo != null)
                {
                    inputModel.IDLocation = lo.LocationID;
                    inputModel.ServiceLocationTypeID = lo.ServiceLocationTypeID;
                }

                videoService.CreateVideo(inputModel, acc.AccountID);
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ContentResult EditVideo(VideoInputModel inputModel)
        {

            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);
                // Ownership check by the video's poster ID; a mismatch returns the fixed text
                // before any save.
                if (videoService.getUserPostID(inputModel.IDVideo) != acc.AccountID)
                    return Content("You can edit only your own entries!");

                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = acc.AccountID;
                locationInput.CoordX = inputModel.XCoord;
                locationInput.CoordY = inputModel.YCoord;
                locationInput.CoorZ = inputModel.ZCoord;
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = inputModel.PlaceVideo;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = inputModel.IDLocation;
                locationInput.MethodLocation = inputModel.MethodLocation;
                locationInput.NameLocation = inputModel.PlaceVideo;
                locationInput.TypeLocationID = inputModel.TypeLocation;
                RouterServiceLocationObject lo = locationService.RouterSaveOptionalLocation(locationInput);

                if (lo != null)
                {
                    inputModel.IDLocation = lo.LocationID;
                    inputModel.ServiceLocationTypeID = lo.ServiceLocationTypeID;
                }

                videoService.EditVideo(inputModel);
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }

        }

        /// <summary>
        /// Loads the signed-in user's default video. Unlike LoadNoteDefault, it also counts a view,
        /// so the owner's own load raises the count each time.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult LoadVideoDefault()
        {
            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);

                VideoInputModel videoModel = new VideoInputModel();

                // A null result makes the next line throw, and the catch turns that into a 404.
                videoModel = videoService.getDefaultVideoByUserID(acc.AccountID);
                videoModel.UserPost = acc.LastName + " " + acc.FirstName;
                videoModel.Comment = thaoTacTrenEntryService.getSumOfComment(videoModel.IDVideo);
                videoModel.UserPostID = acc.AccountID;
                videoModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(videoModel.IDVideo);
                videoModel.isPermitLike = isPermitLike(videoModel.IDVideo);
                videoModel.Rate = RationalFunc(videoModel.View, videoModel.Vote);
                // Runs after Rate, so the returned View and Rate do not include this view.
                thaoTacTrenEntryService.IncreaseView(videoModel.IDVideo);
                videoModel.isComment = isPermitComment(videoModel.IDVideo);
                return Json(videoModel);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }
        }

        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetContentVideo(int idVideo)
        {
            try
            {
                Account user = new Account();
                // The author comes from the video's recorded poster, so any video can be opened by
                // ID.
                user = accountRepository.GetAccountByID(videoService.getUserPostID(idVideo));
                VideoInputModel videoModel = new VideoInputModel();

                videoModel = videoService.GetVideo(idVideo);
                videoModel.UserPost = user.LastName + " " + user.FirstName;
                videoModel.Comment = thaoTacTrenEntryService.getSumOfComment(videoModel.IDVideo);
                videoModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(videoModel.IDVideo);
                videoModel.UserPostID = user.AccountID;
                videoModel.isPermitLike = isPermitLike(videoModel.IDVideo);
                videoModel.Rate = RationalFunc(videoModel.View, videoModel.Vote);
                // Counted after Rate is computed; an exception before this line means no view is
                // recorded.
                thaoTacTrenEntryService.IncreaseView(videoModel.IDVideo);
                videoModel.isComment = isPermitComment(videoModel.IDVideo);
                return Json(videoModel);
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// Same paging and row shape as GetListNoteByUser, over the caller's videos.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetListVideoByUser(string sidx, string sord, int page, int rows, string search)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);


                var albums = videoService.GetMyVideoList(account.AccountID).AsQueryable();

                var pageIndex = Convert.ToInt32(page) - 1;
                var pageSize = rows;
                var totalRecords = albums.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                var result = albums.OrderByDescending(ab => ab.CreateDate).Skip(pageIndex * pageSize).Take(pageSize);

                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows =
                    result.Select(ab => new
                    {
                        i = ab.AlbumFileID,
                        cell = new string[] { ab.AlbumFileID.ToString(), ab.urlShowOnGrid, ab.Title, ab.CreateDate }
                    }).ToArray()
                };

                return Json(jsonData);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }

        }
        #endregion

        #region Link
        /// <summary>
        /// Crawls the linked page for a description, then follows the same location and save steps
        /// as the other create actions.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ContentResult CreateLink(LinkInputModel inputModel)
        {
            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);
                // The URL is crawled before anything is saved. The first string returned becomes
                // the description, and an empty result stores the fixed fallback text. If the
                // crawl throws, its message is returned and nothing is saved.
                CrawlWebsite cw = new CrawlWebsite(inputModel.ExtUrlLink);
                List<string> descUrl = new List<string>();
                descUrl = cw.CrawlWebsiteWithURL();
                if(descUrl.Count>0)
                    inputModel.DescriptionLink = descUrl[0];
                else
                    inputModel.DescriptionLink = "Could not found content!!";

                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = acc.AccountID;
                locationInput.CoordX = inputModel.XCoord;
                locationInput.CoordY = inputModel.YCoord;
                locationInput.CoorZ = inputModel.ZCoord;
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = inputModel.PlaceLink;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = inputModel.IDLocation;
                locationInput.MethodLocation = inputModel.MethodLocation;
                locationInput.NameLocation = inputModel.PlaceLink;
                locationInput.TypeLocationID = inputModel.TypeLocation;
                // Uses PlaceLink for both description and name, as the other kinds use their place
                // text.
                RouterServiceLocationObject lo = locationService.RouterSaveOptionalLocation(locationInput);

                if(lo!=null)
                {
                    inputModel.IDLocation = lo.LocationID;
                    inputModel.ServiceLocationTypeID = lo.ServiceLocationTypeID;
                }

                linkService.CreateLink(inputModel, acc.AccountID);
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ContentResult EditLink(LinkInputModel inputModel)
        {
            try
            {
                // Here the crawl runs before the account lookup and ownership check, so the URL is
                // fetched even when the edit is then refused.
                CrawlWebsite cw = new CrawlWebsite(inputModel.ExtUrlLink);
                List<string> descUrl = new List<string>();
                descUrl = cw.CrawlWebsiteWithURL();
                if (descUrl.Count > 0)
                    inputModel.DescriptionLink = descUrl[0];
                else
                    inputModel.DescriptionLink = "Could not found content!!";

                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);
                // Ownership check by the link's poster ID; a mismatch returns the fixed text
                // before the location step.
                if (linkService.getUserPostID(inputModel.IDLink) != acc.AccountID)
                    return Content("You can edit only your own entries!");

                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = acc.AccountID;
                locationInput.CoordX = inputModel.XCoord;
                locationInput.CoordY = inputModel.YCoord;
                locationInput.CoorZ = inputModel.ZCoord;
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = inputModel.PlaceLink;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = inputModel.IDLocation;
                locationInput.MethodLocation = inputModel.MethodLocation;
                locationInput.NameLocation = inputModel.PlaceLink;
                locationInput.TypeLocationID = inputModel.TypeLocation;
                RouterServiceLocationObject lo = locationService.RouterSaveOptionalLocation(locationInput);

                if (lo != null)
                {
                    inputModel.IDLocation = lo.LocationID;
                    inputModel.ServiceLocationTypeID = lo.ServiceLocationTypeID;
                }

                linkService.EditLink(inputModel);
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// Loads the signed-in user's default link and, like LoadVideoDefault, counts a view on
        /// every load.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult LoadLinkDefault()
        {
            try
            {
                Account acc = new Account();
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);

                LinkInputModel linkModel = new LinkInputModel();

                // A null result makes the next line throw, and the catch turns that into a 404.
                linkModel = linkService.getDefaultLinkByUserID(acc.AccountID);
                linkModel.UserPost = acc.LastName + " " + acc.FirstName;
                linkModel.Comment = thaoTacTrenEntryService.getSumOfComment(linkModel.IDLink);
                linkModel.UserPostID = acc.AccountID;
                linkModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(linkModel.IDLink);
                linkModel.isPermitLike = isPermitLike(linkModel.IDLink);
                linkModel.Rate = RationalFunc(linkModel.View, linkModel.Vote);
                thaoTacTrenEntryService.IncreaseView(linkModel.IDLink);
                linkModel.isComment = isPermitComment(linkModel.IDLink);
                return Json(linkModel);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }
        }

        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetContentLink(int idLink)
        {
            try
            {
                Account user = new Account();
                user = accountRepository.GetAccountByID(linkService.getUserPostID(idLink));

                LinkInputModel linkModel = new LinkInputModel();

                // Any link can be opened by ID; the author comes from its recorded poster.
                linkModel = linkService.GetLink(idLink);
                linkModel.UserPost = user.LastName + " " + user.FirstName;
                linkModel.Comment = thaoTacTrenEntryService.getSumOfComment(linkModel.IDLink);
                linkModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(linkModel.IDLink);
                linkModel.UserPostID = user.AccountID;
                linkModel.isPermitLike = isPermitLike(linkModel.IDLink);
                linkModel.Rate = RationalFunc(linkModel.View, linkModel.Vote);
                // Counted after Rate, so the returned View and Rate exclude this view.
                thaoTacTrenEntryService.IncreaseView(linkModel.IDLink);
                linkModel.isComment = isPermitComment(linkModel.IDLink);
                return Json(linkModel);
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// Same paging and row shape as GetListNoteByUser, over the caller's links.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetListLinkByUser(string sidx, string sord, int page, int rows, string search)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);


                var albums = linkService.GetMyLinkList(account.AccountID).AsQueryable();

                var pageIndex = Convert.ToInt32(page) - 1;
                var pageSize = rows;
                var totalRecords = albums.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                var result = albums.OrderByDescending(ab => ab.CreateDate).Skip(pageIndex * pageSize).Take(pageSize);

                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows =
                    result.Select(ab => new
                    {
                        i = ab.AlbumFileID,
                        cell = new string[] { ab.AlbumFileID.ToString(), ab.urlShowOnGrid, ab.Title, ab.CreateDate }
                    }).ToArray()
                };

                return Json(jsonData);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }
        }
        #endregion

        /// <summary>
        /// Records a like by the signed-in account and returns the new like total as text. Whether
        /// a repeated like counts is decided inside CreateLike. There is no try block, so failures
        /// propagate unhandled.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult AddLike(int idEntry)
        {
            Account acc = new Account();
            acc = accountRepository.GetAccountByUsername(User.Identity.Name);
            thaoTacTrenEntryService.CreateLike(idEntry, acc.AccountID);
            // The total is read after CreateLike, so it includes the like just added if the
            // service stored it.
            int sum = thaoTacTrenEntryService.SumLikeOfEntry(idEntry);

            return Content(sum.ToString());
        }

        /// <summary>
        /// Looks the signed-in account up again on each call. Each detail action therefore runs its
        /// own lookup plus one here and one in isPermitComment.
        /// </summary>
        private bool isPermitLike(int idEntry)
        {
            Account acc = new Account();
            acc = accountRepository.GetAccountByUsername(User.Identity.Name);
            bool permit = thaoTacTrenEntryService.isPermitLiked(idEntry, acc.AccountID);

            return permit;
        }

        /// <summary>
        /// Maps the truncated integer ratio view/vote to a 0–5 rate. Zero votes gives 0; a quotient
        /// of 1 gives 5, stepping down to 1 for a quotient of 5; a quotient of 0 or above 5 gives
        /// 0. Examples: 10 views and 4 votes give 10/4 = 2, so the rate is 4; 3 views and 5 votes
        /// give 0; 60 views and 10 votes give 6, so the rate is 0.
        /// </summary>
        private int RationalFunc(int view, int vote)
        {
            // Zero votes is checked first; otherwise the divisions below would throw
            // DivideByZeroException.
            if (vote == 0)
            {
                return 0;
            }
            else
            {
                // Integer division truncates: 9 views and 5 votes give 9/5 = 1, so the rate is 5.
                if (view / vote == 1)
                {
                    return 5;
                }
                if (view / vote == 2)
                {
                    return 4;
                }
                if (view / vote == 3)
                {
                    return 3;
                }
                if (view / vote == 4)
                {
                    return 2;
                }
                if (view / vote == 5)
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Pages the comments of one entry in the same grid shape. No ordering is applied, so rows
        /// keep the order the service returns, and no account lookup is made.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetListComment(string sidx, string sord, int page, int rows, string search, int idEntry)
        {
            try
            {
                var albums = thaoTacTrenEntryService.getListComment(idEntry).AsQueryable();

                var pageIndex = Convert.ToInt32(page) - 1;
                var pageSize = rows;
                var totalRecords = albums.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                // Same Skip/Take arithmetic as the other lists; for example, page 2 with rows = 15
                // skips 15.
                var result = albums.Skip(pageIndex * pageSize).Take(pageSize);


                // Each cell holds comment ID, commenting account ID, entry ID, grid URL, body and
                // creation date, in that order.
                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows =
                    result.Select(cm => new
                    {
                        i = cm.CommentID,
                        cell = new string[] { cm.CommentID.ToString(), cm.AccountCommentID.ToString(), cm.AlbumID.ToString(), cm.urlShowOnGrid, cm.CommentBody, cm.CreateDate }
                    }).ToArray()
                };

                return Json(jsonData);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }
        }

        /// <summary>
        /// Returns as JSON whatever getComment gives for idEntry. There is no try block, so
        /// failures propagate unhandled.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult GetComment(int idEntry)
        {
            CommentInputModel cmInput = new CommentInputModel();
            cmInput = thaoTacTrenEntryService.getComment(idEntry);

            return Json(cmInput);
        }

        /// <summary>
        /// Same per-call account lookup as isPermitLike; the flag comes from isPermitCommented for
        /// this entry and account.
        /// </summary>
        private bool isPermitComment(int idEntry)
        {
            Account acc = new Account();
            acc = accountRepository.GetAccountByUsername(User.Identity.Name);
            bool permit = thaoTacTrenEntryService.isPermitCommented(idEntry, acc.AccountID);

            return permit;
        }



        /// <summary>
        /// Adds a comment by the signed-in account to an entry after a length check, returning "OK"
        /// or a message as text.
        /// </summary>
        [AcceptVerbsAttribute(HttpVerbs.Post)]
        public ActionResult CreateComment(int idEntry, string bodyComment)
        {
            try
            {
                CommentInputModel cmInput = new CommentInputModel();
                cmInput.AlbumID = idEntry;
                cmInput.CommentBody = bodyComment;
                // Counts characters, not words: a 240-character body is accepted and 241 is
                // refused with the message. A null bodyComment throws here, and the catch returns
                // that exception's message.
                if (cmInput.CommentBody.Length > 240)
                {
                    return Content("Your commnent must be less than 240 words!");
                }
                else
                {
                    // The account is read only after the length check, so a refused comment costs
                    // no lookup.
                    Account acc = new Account();
                    acc = accountRepository.GetAccountByUsername(User.Identity.Name);
                    cmInput.AccountCommentID = acc.AccountID;
                    // Full name is built as last name, a space, then first name, the same order
                    // used for entry authors above.
                    cmInput.FullName = acc.LastName + " " + acc.FirstName;

                    thaoTacTrenEntryService.CreateComment(cmInput);

                    return Content("OK");
                }

            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }


    }
}
