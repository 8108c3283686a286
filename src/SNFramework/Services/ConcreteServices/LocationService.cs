/*
 * Answers place questions with DBHelper queries. It lists system, user and type locations for
 * choice lists, nearest first. It turns a place choice into the LocationID and
 * ServiceLocationTypeID pair that entries are joined on. It also finds the place of the connected
 * Wi-Fi access point and lists entries inside a three-dimensional box. Distance uses @p0 to @p2,
 * so every query built with it must pass the point's coordinates as its first three arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devices.Wifi;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class LocationService : ILocationService
    {
        // Squared distance to the point @p0, @p1, @p2.
        private const string Distance = "(CoordX - @p0) * (CoordX - @p0) + (CoordY - @p1) * (CoordY - @p1) + (CoordZ - @p2) * (CoordZ - @p2)";

        public List<ComboboxInputModel> getListSysLocation(double coordX, double coordY, double coordZ)
        {
            // Squared distance ranks places in the same order as true distance, without a square
            // root. From point (0,0,0), a place at (3,4,0) scores 25 and one at (1,1,1) scores 3,
            // so the second comes first.
            return Combobox(DBHelper.Query("SELECT LocationID, NameLocation FROM SystemLocations ORDER BY " + Distance, coordX, coordY, coordZ));
        }

        public List<ComboboxInputModel> getListUserLocation(Account account, double coordX, double coordY, double coordZ)
        {
            // The account id comes fourth, as @p3, because Distance takes @p0 to @p2; a null
            // account throws.
            return Combobox(DBHelper.Query("SELECT LocationID, NameLocation FROM UserLocations WHERE AccountID = @p3 ORDER BY " + Distance, coordX, coordY, coordZ, account.AccountID));
        }

        public List<ComboboxInputModel> getListTypeLocation()
        {
            // Ordered by id, since place types have no coordinates.
            return Combobox(DBHelper.Query("SELECT TypeLocationID, NameTypeLocation FROM TypeLocations ORDER BY TypeLocationID"));
        }

        private static List<ComboboxInputModel> Combobox(DataTable table)
        {
            // Read by column position: the first column is the id and the second the name,
            // whatever the column names are.
            return table.Rows.Cast<DataRow>().Select(row => new ComboboxInputModel { ID = Convert.ToInt32(row[0]), Name = row[1] as string }).ToList();
        }

        /// <summary>
        /// Where the entry's place is, by MethodLocation: 1, 2 and 3 name an existing location
        /// of that table; 4 saves a new place of the user's; any other, no place (null).
        /// </summary>
        public RouterServiceLocationObject RouterSaveOptionalLocation(LocationInputModel inputModel)
        {
            // Cases 1 to 3 use MethodLocation itself as the ServiceLocationTypeID.
            switch (inputModel.MethodLocation)
            {
                case 1:
                case 2:
                case 3:
                    // The LocationID is taken from the form as it is.
                    return new RouterServiceLocationObject { LocationID = inputModel.LocationID, ServiceLocationTypeID = inputModel.MethodLocation };
                case 4:
                    // SCOPE_IDENTITY in the same batch gives back the new row's id. DateTime.Parse
                    // throws on CreateDate text it cannot read, before the insert runs.
                    object id = DBHelper.Scalar("INSERT INTO UserLocations (AccountID, CoordX, CoordY, CoordZ, NameLocation, Description, TypeLocationID, CreateDate, Hidden) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8); SELECT SCOPE_IDENTITY()",
                        inputModel.AccountID, inputModel.CoordX, inputModel.CoordY, inputModel.CoorZ, inputModel.NameLocation, inputModel.Descripttion, inputModel.TypeLocationID, DateTime.Parse(inputModel.CreateDate), inputModel.Hidden);
                    // A new user place is recorded with type 2, the same type that case 2 returns.
                    return new RouterServiceLocationObject { LocationID = Convert.ToInt32(id), ServiceLocationTypeID = 2 };
                default:
                    // No place: callers receive null.
                    return null;
            }
        }

        /// <summary>
        /// The access point that the Wi-Fi adapter is connected to; null when it is not known.
        /// </summary>
        public MACAccessPointLocationInputModel getCurrentMACAccessPoint()
        {
            // UPPER on both sides makes the MAC comparison ignore case.
            DataTable table = DBHelper.Query("SELECT LocationID, MACAddress, CoordX, CoordY, CoordZ, NameLocation FROM MACAccessPointLocations WHERE UPPER(MACAddress) = UPPER(@p0)", WifiAdapter.GetCurrentAccessPointMAC());
            // The first matching row, or null when none matches.
            return table.Rows.Cast<DataRow>().Select(row => new MACAccessPointLocationInputModel
            {
                LocationID = Convert.ToInt32(row["LocationID"]),
                MACAddress = (string)row["MACAddress"],
                CoordX = (double)row["CoordX"],
                CoordY = (double)row["CoordY"],
                CoordZ = (double)row["CoordZ"],
                NameLocation = (string)row["NameLocation"]
            }).FirstOrDefault();
        }

        /// <summary>
        /// The entries of the account and of its friends whose place lies in the box; filter
        /// names the kinds to show (note, photo, video, audio, link, separated by commas), all
        /// when empty.
        /// </summary>
        public List<MarkerInputModel> GetListMarkerInRange(double minCoordX, double minCoordY, double minCoordZ, double maxCoordX, double maxCoordY, double maxCoordZ, string filter, Account account)
        {
            // The filter is lowercased and split on commas and spaces, so "Photo, link" becomes
            // photo and link.
            string[] kinds = (filter ?? "").ToLower().Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // @p0 is the account, @p1 to @p3 the minimum corner and @p4 to @p6 the maximum corner.
            // BETWEEN includes the box edges, and a minimum above the maximum on any axis matches
            // nothing. Friends are the accounts that the viewer's FriendPairs rows point to.
            DataTable table = DBHelper.Query("SELECT e.EntryID, e.EntryType, e.Title, e.AccountID, l.CoordX, l.CoordY, l.CoordZ FROM Entries e " +
                "JOIN AllLocations l ON l.ServiceLocationTypeID = e.ServiceLocationTypeID AND l.LocationID = e.LocationID " +
                "WHERE (e.AccountID = @p0 OR e.AccountID IN (SELECT FriendAccountID FROM FriendPairs WHERE AccountID = @p0)) " +
                "AND l.CoordX BETWEEN @p1 AND @p4 AND l.CoordY BETWEEN @p2 AND @p5 AND l.CoordZ BETWEEN @p3 AND @p6",
                account.AccountID, minCoordX, minCoordY, minCoordZ, maxCoordX, maxCoordY, maxCoordZ);
            // The kind filter runs in memory after the query; an EntryType of "PHOTO" lowercases
            // to "photo" and matches it.
            return table.Rows.Cast<DataRow>()
                .Where(row => kinds.Length == 0 || kinds.Contains(((string)row["EntryType"]).ToLower()))
                .Select(row => new MarkerInputModel
                {
                    EntryID = Convert.ToInt32(row["EntryID"]),
                    EntryType = (string)row["EntryType"],
                    Title = row["Title"] as string,
                    AccountID = Convert.ToInt32(row["AccountID"]),
                    CoordX = Convert.ToDouble(row["CoordX"]),
                    CoordY = Convert.ToDouble(row["CoordY"]),
                    CoordZ = Convert.ToDouble(row["CoordZ"])
                }).ToList();
        }
    }
}
