/*
 * Serves the public-facing pages and grid data for viewing another member's profile, friends,
 * notes, photos, videos and links. The member being viewed arrives as an id, and each action loads
 * that account and the signed-in viewer's account through the injected repositories. The profile
 * action filters each field through the privacy service before filling the view model. The POST
 * list actions page a service result and return it as grid-shaped JSON: a total page count, the
 * page, a record count, and rows that each carry an id and a cell array. The view-only actions
 * just render their views, and some take the member id so child views can show the avatar or name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
namespace WELRINIX.Controllers
{
    /// <summary>
    /// Holds no per-request state of its own; everything it uses comes from the six collaborators
    /// passed to the constructor.
    /// </summary>
    public class PublicController : Controller
    {
         #region Contructor
        /// <summary>
        /// Set once in the constructor and only read afterwards; the actions rely on them being
        /// non-null.
        /// </summary>
        IFriendService friendService;
        IProfileRepository profileRepository;
        IAccountRepository accountRepository;
        IPrivacyService privacyService;
        IPrivacyFlagRepository privacyFlagRepository;
        IEntryFriendService entryFriendService;

        /// <summary>
        /// Collaborators are supplied by whatever resolves controllers, and each argument is stored
        /// in the matching field unchanged.
        /// </summary>
        public PublicController(IFriendService _friendService, IProfileRepository _profileRepository, IAccountRepository _accountRepository, IPrivacyService _privacyService, IPrivacyFlagRepository _privacyFlagRepository, IEntryFriendService _entryFriendService)
        {

            this.friendService = _friendService;
            this.profileRepository = _profileRepository;
            this.accountRepository = _accountRepository;
            this.privacyService = _privacyService;
            this.privacyFlagRepository = _privacyFlagRepository;
            this.entryFriendService = _entryFriendService;
        }
        #endregion


        /// <summary>
        /// Requires sign-in, so User.Identity.Name identifies the viewer for the account lookup
        /// below.
        /// </summary>
        [Authorize]
        public ActionResult Index(int friendid)
        {
            var mem = accountRepository.GetAccountByUsername(User.Identity.Name);
            // Viewing your own id sends you to the Home page instead of the public view, so a
            // member never sees their own public page here.
            if (mem.AccountID == friendid)
                return RedirectToAction("Index", "Home");
            // Child actions rendered by the view read this id to load the viewed member's data.
            ViewData["idMember"] = friendid;
            return View();
        }

        /// <summary>
        /// Builds the profile model field by field. The account is first fetched by id, then
        /// fetched again using its Email as the username key, and the profile is looked up by that
        /// second account's Username.
        /// </summary>
        public ActionResult PublicProfile(int idMember)
        {
            try
            {
                var accFriend = new Account();
                accFriend = accountRepository.GetAccountByID(idMember);
                string usernameFriend = accFriend.Email;
                var accountFriend = new Account();
                accountFriend = accountRepository.GetAccountByUsername(usernameFriend);
                var currentAccount = new Account();
                currentAccount = accountRepository.GetAccountByUsername(User.Identity.Name);
                // The friendship flag is stored on the model as is, whatever the privacy checks
                // below decide.
                bool check = friendService.IsFriend(currentAccount, accountFriend);
                var myProfile = new Profile();
                myProfile = profileRepository.GetProfileByAccountUsername(accountFriend.Username);
                var lstFlags = new List<PrivacyFlag>();
                // These flags belong to the viewed profile and are passed to every ShouldShow
                // call, together with the owner and the viewer.
                lstFlags = privacyFlagRepository.getListPrivacyFlag(myProfile.ProfileID);
                AttributeItemOfProfile profile = new AttributeItemOfProfile();

                profile.isFriend = check;
                // The avatar is copied with no privacy check, so it is always visible.
                profile.Avatar = myProfile.Avatar;
                // Each ShouldShow call passes a numeric code. A false result leaves that model
                // property at its default, so the view receives null for hidden text fields.
                if (privacyService.ShouldShow(1, accountFriend, currentAccount, lstFlags))
                {
                    profile.FirstName = accFriend.FirstName;
                }
                if (privacyService.ShouldShow(2, accountFriend, currentAccount, lstFlags))
                {
                    profile.LastName = accFriend.LastName;
                }
                // The date is only formatted when it has a value, so a permitted but empty birth
                // date stays null, the same as a hidden one.
                if (privacyService.ShouldShow(3, accountFriend, currentAccount, lstFlags) && accFriend.BirthDate.HasValue)
                {
                    profile.Birthday = accFriend.BirthDate.Value.ToShortDateString();
                }
                if (privacyService.ShouldShow(6, accountFriend, currentAccount, lstFlags))
                {
                    profile.Email = accFriend.Email;
                }
                if (privacyService.ShouldShow(4, accountFriend, currentAccount, lstFlags))
                {
                    // Only a true married status produces text. False or hidden both leave the
                    // property unset.
                    if (myProfile.StatusMarried == true)
                        profile.StatusMarried = "Married";
                }
                if (privacyService.ShouldShow(5, accountFriend, currentAccount, lstFlags))
                {
                    profile.MyPlace = myProfile.MyPlace;
                }
                // The job and diploma values are fetched from the repository by profile id, and
                // only when they may be shown, so a hidden field costs no extra query.
                if (privacyService.ShouldShow(7, accountFriend, currentAccount, lstFlags))
                {
                    profile.CurrentJob = profileRepository.getJob(myProfile.ProfileID);
                }
                if (privacyService.ShouldShow(8, accountFriend, currentAccount, lstFlags))
                {
                    profile.Diploma = profileRepository.getDiploma(myProfile.ProfileID);
                }
                if (privacyService.ShouldShow(9, accountFriend, currentAccount, lstFlags))
                {
                    profile.Hobby = myProfile.Hobby;
                }
                if (privacyService.ShouldShow(10, accountFriend, currentAccount, lstFlags))
                {
                    profile.IMYH = myProfile.IMYH;
                }
                if (privacyService.ShouldShow(11, accountFriend, currentAccount, lstFlags))
                {
                    profile.IMSKYPE = myProfile.IMSKYPE;
                }
                if (privacyService.ShouldShow(12, accountFriend, currentAccount, lstFlags))
                {
                    profile.IMMNS = myProfile.IMMSN;
                }
                return View(profile);
            }
            catch
            {
                return View(new AttributeItemOfProfile());
            }

        }

        public ActionResult PublicFriendList()
        {
            return View();
        }

        /// <summary>
        /// Returns one page of the viewed member's friends as grid JSON. Rows keep the service's
        /// order, because no ordering is applied.
        /// </summary>
        [AcceptVerbs("POST")]
        public ActionResult PublicFriendList(string sidx, string sord, int page, int rows, string search, int? idMember)
        {
            var member = new Account();
            member = accountRepository.GetAccountByID(idMember);
            // The viewer is filtered out of the friend list, so they never see themselves in
            // another member's friends. The viewer's account is looked up inside the filter
            // expression.
            var items = friendService.GetFriendsAccountsByUsername(member.Email).Where(x => x.AccountID != accountRepository.GetAccountByUsername(User.Identity.Name).AccountID).AsQueryable();
            int pageIndex = Convert.ToInt32(page) - 1;
            int pageSize = rows;
            int totalRecords = items.Count();
            // Page count rounds up. For example, 23 friends with rows=10 gives ceil(2.3)=3 pages,
            // and page=3 skips 20 and takes the last 3.
            int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
            var data = items.Skip(pageIndex * pageSize).Take(pageSize);

            var jsonData = new
            {
                total = totalPages,
                page,
                records = totalRecords,
                rows =
                    (
                        from acc in data
                        select new
                        {
                            // Each row's id is the account id. The cell array's order must match
                            // the grid's column order on the client.
                            i = acc.AccountID,
                            cell = new string[]{
                                acc.AccountID.ToString(),acc.urlShowOnGrid, acc.FullName,acc.Email,acc.BirthDate
                            }
                        }).ToArray()
            };
            // Json without AllowGet answers only non-GET requests, which fits the POST-only
            // attribute on this action.
            return Json(jsonData);
        }

        /// <summary>
        /// Sets the avatar URL for the side panel. An unknown member gets an empty URL, and a known
        /// member without an avatar gets the anonymous image.
        /// </summary>
        public ActionResult PublicNavigatorLeft(int idMember)
        {
            var mem = accountRepository.GetAccountByID(idMember);
            // The profile is only looked up when the account exists, so pro is null exactly when
            // mem is null.
            var pro = mem != null ? profileRepository.GetProfileByAccountUsername(mem.Username) : null;
            if (mem != null)
            {
                if (pro.Avatar == null)
                {
                    ViewData["urlAvatarMember"] = "/images/anonymous_avatar.gif";
                }
                else
                    ViewData["urlAvatarMember"] = pro.Avatar;
            }
            else
                ViewData["urlAvatarMember"] = "";
            return View();
        }

        /// <summary>
        /// Puts only the member's last name into ViewData for the logo view.
        /// </summary>
        public ActionResult PublicLogo(int idMember)
        {
            var mem = accountRepository.GetAccountByID(idMember);
            ViewData["Name"] = mem.LastName;
            return View();
        }

        public ActionResult PublicNotes()
        {

            return View();
        }

        /// <summary>
        /// These actions render their views with no model and no data lookup.
        /// </summary>
        public ActionResult PublicLink() { return View(); }
        public ActionResult PublicPhoto() { return View(); }
        public ActionResult PublicVideo() { return View(); }
        public ActionResult PublicGroup() { return View(); }

        /// <summary>
        /// Returns one page of the viewed member's notes, as seen by the current viewer, always
        /// sorted newest CreateDate first.
        /// </summary>
        [AcceptVerbs("POST")]
        public ActionResult LoadListNotesOfFriend(string sidx, string sord, int page, int rows, string search, int? idMember)
        {
            try
            {
                var currentAccount = new Account();
                currentAccount = accountRepository.GetAccountByUsername(User.Identity.Name);
                // The service receives both the owner id and the viewer's id, so what the viewer
                // may see is decided there. A null idMember makes .Value throw, which the catch
                // below turns into a 404.
                var items = entryFriendService.GetListEntryOnMemberPage(idMember.Value, currentAccount.AccountID, MediaParameterTypes.Note).AsQueryable();
                int pageIndex = Convert.ToInt32(page) - 1;
                int pageSize = rows;
                int totalRecords = items.Count();
                int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                // Sorting happens before Skip/Take, so paging walks through a stable newest-first
                // order. The total count is taken before paging.
                var data = items.OrderByDescending(x => x.CreateDate).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows =
                       (
                          from ab in data
                          select new
                          {
                              // The row id is the entry's AlbumFileID, which is also the first
                              // cell.
                              i = ab.AlbumFileID,
                              cell = new string[]{
                                ab.AlbumFileID.ToString(),ab.urlShowOnGrid, ab.Title,ab.CreateDate
                            }
                          }).ToArray()
                };
                return Json(jsonData);
            }
            catch
            {
                // Every failure, whether a bad id, a missing account or a service error, is
                // reported to the client as HTTP 404.
                throw new HttpException(404, "Error");
            }
        }

        /// <summary>
        /// Same paging and JSON shape as the notes list, but the service is asked for photo
        /// entries.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListAlbumPhotosOfFriend(string sidx, string sord, int page, int rows, string search, int? idMember)
        {
            try
            {
                var currentAccount = new Account();
                currentAccount = accountRepository.GetAccountByUsername(User.Identity.Name);
                // The media type argument is the only difference between the four list actions.
                var items = entryFriendService.GetListEntryOnMemberPage(idMember.Value, currentAccount.AccountID, MediaParameterTypes.Photo).AsQueryable();
                int pageIndex = Convert.ToInt32(page) - 1;
                int pageSize = rows;
                int totalRecords = items.Count();
                int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                var data = items.OrderByDescending(x => x.CreateDate).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows =
                       (
                          from ab in data
                          select new
                          {
                              i = ab.AlbumFileID,
                              cell = new string[]{
                                ab.AlbumFileID.ToString(),ab.urlShowOnGrid, ab.Title,ab.CreateDate
                            }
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
        /// Video counterpart of the list actions above, with the same newest-first paging and the
        /// same 404 on any failure.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListVideosOfFriend(string sidx, string sord, int page, int rows, string search, int? idMember)
        {
            try
            {
                var currentAccount = new Account();
                currentAccount = accountRepository.GetAccountByUsername(User.Identity.Name);
                var items = entryFriendService.GetListEntryOnMemberPage(idMember.Value, currentAccount.AccountID, MediaParameterTypes.Video).AsQueryable();
                int pageIndex = Convert.ToInt32(page) - 1;
                int pageSize = rows;
                int totalRecords = items.Count();
                int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                var data = items.OrderByDescending(x => x.CreateDate).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows =
                       (
                          from ab in data
                          select new
                          {
                              i = ab.AlbumFileID,
                              cell = new string[]{
                                ab.AlbumFileID.ToString(),ab.urlShowOnGrid, ab.Title,ab.CreateDate
                            }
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
        /// Link counterpart of the list actions. Rows again carry the AlbumFileID, the grid URL,
        /// the title and the creation date, in that order.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListLinksOfFriend(string sidx, string sord, int page, int rows, string search, int? idMember)
        {
            try
            {
                var currentAccount = new Account();
                currentAccount = accountRepository.GetAccountByUsername(User.Identity.Name);
                var items = entryFriendService.GetListEntryOnMemberPage(idMember.Value, currentAccount.AccountID, MediaParameterTypes.Link).AsQueryable();
                int pageIndex = Convert.ToInt32(page) - 1;
                int pageSize = rows;
                int totalRecords = items.Count();
                // With rows=5 and 12 links, the result has 3 pages, and page=1 returns the 5
                // newest.
                int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                var data = items.OrderByDescending(x => x.CreateDate).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows =
                       (
                          from ab in data
                          select new
                          {
                              i = ab.AlbumFileID,
                              cell = new string[]{
                                ab.AlbumFileID.ToString(),ab.urlShowOnGrid, ab.Title,ab.CreateDate
                            }
                          }).ToArray()
                };
                return Json(jsonData);
            }
            catch
            {
                // As with the other lists, the original exception is discarded and only a 404 with
                // the text "Error" reaches the client.
                throw new HttpException(404, "Error");
            }
        }
    }
}
