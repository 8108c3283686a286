using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    /// <summary>
    /// The notifications that likes and comments leave for an entry's owner.
    /// </summary>
    public class AlertService : IAlertService
    {
        /// <summary>
        /// The account's notifications of the kind (Like, Comment), all when it is empty.
        /// </summary>
        public List<NotificationInputModel> getListNotification_objModel(int accountID, string alertType)
        {
            return Read(DBHelper.Query("SELECT NotificationID, AlertType, Message, CreateDate FROM Notifications WHERE AccountID = @p0 AND (@p1 = '' OR AlertType = @p1)", accountID, alertType ?? ""));
        }

        /// <summary>
        /// The account's unread notifications.
        /// </summary>
        public List<NotificationInputModel> getListNotification(int accountID)
        {
            return Read(DBHelper.Query("SELECT NotificationID, AlertType, Message, CreateDate FROM Notifications WHERE AccountID = @p0 AND IsRead = 0", accountID));
        }

        /// <summary>
        /// Marks read the notifications whose ids the text lists, separated by commas.
        /// </summary>
        public void SaveNotifcation(string arrIdNotification)
        {
            foreach (string id in (arrIdNotification ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                DBHelper.Execute("UPDATE Notifications SET IsRead = 1 WHERE NotificationID = @p0", int.Parse(id.Trim()));
        }

        private static List<NotificationInputModel> Read(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(row => new NotificationInputModel
            {
                NotificationID = Convert.ToInt32(row["NotificationID"]),
                AlertType = (string)row["AlertType"],
                Message = (string)row["Message"],
                CreateDate = EntryService.Date(row["CreateDate"])
            }).ToList();
        }
    }
}
