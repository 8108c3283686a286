/*
 * Shows and pages the signed-in user's notifications, marks them read, and reports how many there
 * are. The user's Account is looked up by User.Identity.Name, and its AccountID selects the
 * notifications in alertService. LoadListNotification returns grid paging JSON with total, page,
 * records and rows, and GetAmountOfNotification returns a bare count as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Security.Principal;
using System.Web.Security;
using WELRINIX.ExtensionClass;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.Core.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
namespace WELRINIX.Controllers
{
    public class NotificationController : Controller
    {
        IAlertService alertService;
        IAccountRepository accountRepository;
        public NotificationController(IAlertService _alertService, IAccountRepository _accountRepository)
        {
            this.alertService = _alertService;
            this.accountRepository = _accountRepository;
        }
        public ActionResult Index()
        {
            
            return View();
        }
        //Load List Notification
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListNotification(string sidx, string sord, int page, int rows,string search,string strAlertType)
        {
            try{
            SNFramework.Net.SNFramework.DomainServices.Account account = new SNFramework.Net.SNFramework.DomainServices.Account();
            account = accountRepository.GetAccountByUsername(User.Identity.Name);
            // sidx, sord and search are accepted but not used; ordering is fixed below and
            // strAlertType is the only filter passed on.
            var lstResults = alertService.getListNotification_objModel(
                account.AccountID,strAlertType).AsQueryable();
            // page is 1-based from the client. For example, page 2 with rows 10 over 25 records
            // gives totalPages = ceil(2.5) = 3, skips 10 and takes items 11 to 20.
            int pageIndex = Convert.ToInt32(page) - 1;
            int pageSize = rows;
            int totalRecords = lstResults.Count();
            var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

            // Ordering by descending NotificationID before paging keeps pages stable, with the
            // newest IDs first.
            var lstResultsForReturn = lstResults.OrderByDescending(x=>x.NotificationID).Skip(pageIndex * pageSize).Take(pageSize);

            var jsonData = new
            {
                total = totalPages,
                page,
                records = totalRecords,
                rows = (from notify in lstResultsForReturn
                       select new
                       {
                           // i is the grid row id, and the cell order ID, Message, CreateDate must
                           // match the client grid's columns.
                           i = notify.NotificationID,
                           cell = new string[] {notify.NotificationID.ToString(),notify.Message,notify.CreateDate }
                       }).ToArray()
            };
            return Json(jsonData);
            }catch{
                // Any failure, including a missing account, is reported to the client as HTTP 404.
                throw new HttpException(404, "Error");
            }
        }
        //Update IsRead For All Notification
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult UpdateIsReadForAllNotification(string arr_idNotification)
        {
            // The id string is passed to the service unparsed, and exceptions here are not caught.
            alertService.SaveNotifcation(arr_idNotification);
            return Content("OK");
        }
        //Get Amount of Notification
        public ActionResult GetAmountOfNotification()
        {
            try
            {
                SNFramework.Net.SNFramework.DomainServices.Account account = new SNFramework.Net.SNFramework.DomainServices.Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                int count = 0;
                // The count covers the whole list getListNotification returns for the account, and
                // any failure replies "0".
                count = alertService.getListNotification(account.AccountID).Count;
                return Content(count + "");
            }
            catch
            {
                return Content("0");
            }
        }
    }
}
