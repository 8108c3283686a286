/*
 * Keeps likes, comments and views per entry id, whatever the entry's kind. A new like or comment
 * calls Notify, which writes an unread Notifications row for the entry's owner; AlertService later
 * reads and marks these rows. Likes are limited to one per account and entry.
 */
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
    /// Likes, comments and views, kept per entry id for every kind of entry.
    /// </summary>
    public class ThaoTacTrenEntryService : IThaoTacTrenEntryService
    {
        /// <summary>
        /// Counts one like per account and entry; the owner hears of the first.
        /// </summary>
        public void CreateLike(int idEntry, int accountID)
        {
            // The insert runs only when no like exists yet, so Execute reports a row only the
            // first time. A repeated like therefore adds nothing and sends no notice.
            if (DBHelper.Execute("INSERT INTO Likes (EntryID, AccountID) SELECT @p0, @p1 WHERE NOT EXISTS (SELECT 1 FROM Likes WHERE EntryID = @p0 AND AccountID = @p1)", idEntry, accountID) > 0)
                Notify(idEntry, accountID, "Like", "liked");
        }

        public bool isPermitLiked(int idEntry, int accountID)
        {
            // True means the account may still like the entry, that is, it has no like yet.
            return Convert.ToInt32(DBHelper.Scalar("SELECT COUNT(*) FROM Likes WHERE EntryID = @p0 AND AccountID = @p1", idEntry, accountID)) == 0;
        }

        public int SumLikeOfEntry(int idEntry)
        {
            return Convert.ToInt32(DBHelper.Scalar("SELECT COUNT(*) FROM Likes WHERE EntryID = @p0", idEntry));
        }

        public void IncreaseView(int idEntry)
        {
            // An unknown entry id updates no row.
            DBHelper.Execute("UPDATE Entries SET Views = Views + 1 WHERE EntryID = @p0", idEntry);
        }

        /// <summary>
        /// The entry's owner and the owner's friends may comment.
        /// </summary>
        public bool isPermitCommented(int idEntry, int accountID)
        {
            // Friendship is checked from the owner to the commenter, so the owner's FriendPairs
            // row must list the commenter.
            return Convert.ToInt32(DBHelper.Scalar("SELECT COUNT(*) FROM Entries e WHERE e.EntryID = @p0 AND (e.AccountID = @p1 OR EXISTS (SELECT 1 FROM FriendPairs f WHERE f.AccountID = e.AccountID AND f.FriendAccountID = @p1))", idEntry, accountID)) > 0;
        }

        public void CreateComment(CommentInputModel inputModel)
        {
            // AlbumID holds the entry id, whatever the entry's kind.
            DBHelper.Execute("INSERT INTO Comments (EntryID, AccountID, FullName, Body, CreateDate) VALUES (@p0, @p1, @p2, @p3, @p4)",
                inputModel.AlbumID, inputModel.AccountCommentID, inputModel.FullName, inputModel.CommentBody, DateTime.Now);
            // Runs after the insert; Notify skips comments on the commenter's own entry.
            Notify(inputModel.AlbumID, inputModel.AccountCommentID, "Comment", "commented on");
        }

        /// <summary>
        /// The entry's comments, oldest first.
        /// </summary>
        public List<CommentInputModel> getListComment(int idEntry)
        {
            // Ordered by CommentID, so the oldest comment comes first.
            return DBHelper.Query("SELECT CommentID, EntryID, AccountID, FullName, Body, CreateDate FROM Comments WHERE EntryID = @p0 ORDER BY CommentID", idEntry).Rows.Cast<DataRow>().Select(row => new CommentInputModel
            {
                CommentID = Convert.ToInt32(row["CommentID"]),
                AlbumID = Convert.ToInt32(row["EntryID"]),
                AccountCommentID = Convert.ToInt32(row["AccountID"]),
                urlShowOnGrid = "/Public/Index/socialnetworkmember/id" + row["AccountID"],
                FullName = row["FullName"] as string,
                CommentBody = (string)row["Body"],
                CreateDate = EntryService.Date(row["CreateDate"])
            }).ToList();
        }

        /// <summary>
        /// The entry's newest comment; null when it has none.
        /// </summary>
        public CommentInputModel getComment(int idEntry)
        {
            // Loads every comment and keeps the last one; an entry with no comments gives null.
            return getListComment(idEntry).LastOrDefault();
        }

        public int getSumOfComment(int idEntry)
        {
            return Convert.ToInt32(DBHelper.Scalar("SELECT COUNT(*) FROM Comments WHERE EntryID = @p0", idEntry));
        }

        // Tells the entry's owner what another account did to it.
        private static void Notify(int idEntry, int accountID, string alertType, string what)
        {
            // Both tables are filtered to one id each, so this yields at most one row. It yields
            // none when the entry or the acting account is missing.
            DataRow row = DBHelper.Query("SELECT e.AccountID, e.Title, a.FirstName, a.LastName FROM Entries e, Accounts a WHERE e.EntryID = @p0 AND a.AccountID = @p1", idEntry, accountID).Rows.Cast<DataRow>().FirstOrDefault();
            // An unknown entry or actor, or an owner acting on their own entry, writes nothing.
            if (row == null || Convert.ToInt32(row["AccountID"]) == accountID)
                return;
            // Stored unread, so getListNotification lists it. A like by LastName "B", FirstName
            // "A" on an entry titled "T" reads: B A liked your entry "T".
            DBHelper.Execute("INSERT INTO Notifications (AccountID, AlertType, Message, CreateDate, IsRead) VALUES (@p0, @p1, @p2, @p3, @p4)",
                row["AccountID"], alertType, row["LastName"] + " " + row["FirstName"] + " " + what + " your entry \"" + row["Title"] + "\"", DateTime.Now, false);
        }
    }
}
