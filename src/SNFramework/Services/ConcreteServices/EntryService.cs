/*
 * Reads and writes rows of the Entries table through DBHelper, with values passed in order after
 * each statement's text. Insert and Update store an entry; One and Newest fetch a row, and Read
 * copies that row's shared fields into a model. ListOf and Date are public and are called by other
 * services: EntryFriendService uses ListOf and AlertService uses Date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    /// <summary>
    /// What the services of notes, albums, videos and links share: they are rows of Entries,
    /// told apart by EntryType.
    /// </summary>
    public abstract class EntryService
    {
        /// <summary>
        /// It ends in a space so that a WHERE clause can be appended directly.
        /// </summary>
        private const string Columns = "SELECT EntryID, AccountID, EntryType, Title, Content, Url, CreateDate, Views, LocationID, ServiceLocationTypeID FROM Entries ";

        protected static int Insert(int accountID, string entryType, EntryInputModel inputModel, string content, string url)
        {
            // SCOPE_IDENTITY() returns the new EntryID; Convert.ToInt32 turns whatever numeric
            // type the provider gives back into an int. Views is not set here, and CreateDate is
            // the server's local time.
            return Convert.ToInt32(DBHelper.Scalar("INSERT INTO Entries (AccountID, EntryType, Title, Content, Url, CreateDate, LocationID, ServiceLocationTypeID) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7); SELECT SCOPE_IDENTITY()",
                accountID, entryType, inputModel.Title, content, url, DateTime.Now, inputModel.IDLocation, inputModel.ServiceLocationTypeID));
        }

        protected static void Update(int entryID, EntryInputModel inputModel, string content, string url)
        {
            // entryID comes first, so it binds @p0 in the WHERE clause; the SET values start at
            // @p1. CreateDate, Views and AccountID are left as they are.
            DBHelper.Execute("UPDATE Entries SET Title = @p1, Content = @p2, Url = @p3, LocationID = @p4, ServiceLocationTypeID = @p5 WHERE EntryID = @p0",
                entryID, inputModel.Title, content, url, inputModel.IDLocation, inputModel.ServiceLocationTypeID);
        }

        /// <summary>
        /// The account's newest entry of the type; null when it has none.
        /// </summary>
        protected static DataRow Newest(int accountID, string entryType)
        {
            // When two entries share a CreateDate, the higher EntryID, the later insert, wins the
            // tie.
            return DBHelper.Query(Columns + "WHERE AccountID = @p0 AND EntryType = @p1 ORDER BY CreateDate DESC, EntryID DESC", accountID, entryType).Rows.Cast<DataRow>().FirstOrDefault();
        }

        protected static DataRow One(int entryID)
        {
            return DBHelper.Query(Columns + "WHERE EntryID = @p0", entryID).Rows.Cast<DataRow>().FirstOrDefault();
        }

        /// <summary>
        /// Copies what all entries have from the row into the model; null for no row.
        /// </summary>
        protected static T Read<T>(DataRow row, T model) where T : EntryInputModel
        {
            // Returning null lets callers pass One's result straight in when the id matches no
            // row.
            if (row == null)
                return null;
            model.Title = row["Title"] as string;
            model.CreateDate = Date(row["CreateDate"]);
            model.View = Convert.ToInt32(row["Views"]);
            // A NULL location, for an entry with no place, reads as 0.
            model.IDLocation = row["LocationID"] is DBNull ? 0 : Convert.ToInt32(row["LocationID"]);
            model.ServiceLocationTypeID = row["ServiceLocationTypeID"] is DBNull ? 0 : Convert.ToInt32(row["ServiceLocationTypeID"]);
            return model;
        }

        public int getUserPostID(int entryID)
        {
            // If the scalar comes back null, Convert.ToInt32 answers 0.
            return Convert.ToInt32(DBHelper.Scalar("SELECT AccountID FROM Entries WHERE EntryID = @p0", entryID));
        }

        /// <summary>
        /// The account's entries of the type as grid rows, each linking the page that opens it.
        /// </summary>
        public static List<AlbumFileInputModel> ListOf(int accountID, string entryType)
        {
            // The rows come back unordered. For example, entry 7 of type VIDEO becomes
            // "/Entry/Film?id=7".
            return DBHelper.Query(Columns + "WHERE AccountID = @p0 AND EntryType = @p1", accountID, entryType).Rows.Cast<DataRow>().Select(row => new AlbumFileInputModel
            {
                AlbumFileID = Convert.ToInt32(row["EntryID"]),
                urlShowOnGrid = "/Entry/" + Page(entryType) + "?id=" + row["EntryID"],
                Title = row["Title"] as string,
                CreateDate = Date(row["CreateDate"])
            }).ToList();
        }

        private static string Page(string entryType)
        {
            switch (entryType)
            {
                case "Note": return "Notes";
                case "PHOTO": return "Photo";
                case "VIDEO": return "Film";
                case "AUDIO": return "Audio";
                // Other types pass through as they are, so "Link" links to /Entry/Link.
                default: return entryType;
            }
        }

        // Sortable as text, as the grids sort it.
        public static string Date(object value)
        {
            // The value must be a DateTime, and the cast fails on DBNull. Fixed-width fields from
            // year to second, with a 24-hour clock, make text order match time order.
            return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
