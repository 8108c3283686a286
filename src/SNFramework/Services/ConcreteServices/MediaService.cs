/*
 * Stores photo, video and audio albums as entries through the inherited EntryService helpers, with
 * the MediaParameterTypes name as the entry kind. An album's file names live in MediaFiles, keyed
 * by the album's EntryID. Album reads the entry row first, then its files in the order they were
 * added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.DBContext;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    /// <summary>
    /// Albums of photos, videos or audio, and the files uploaded for them.
    /// </summary>
    public class MediaService : EntryService, IMediaService
    {
        /// <summary>
        /// A number for an uploaded file's name that was never given before.
        /// </summary>
        public int getFileNameGenerate()
        {
            // Each call adds a row to GeneratedFileNames and returns its identity, so every number
            // is new.
            return Convert.ToInt32(DBHelper.Scalar("INSERT INTO GeneratedFileNames DEFAULT VALUES; SELECT SCOPE_IDENTITY()"));
        }

        public void CreateAlbumMedia(MediaInputModel inputModel, int accountID, MediaParameterTypes type)
        {
            // The id that Insert returns becomes the EntryID of the file rows.
            SaveFiles(Insert(accountID, type.ToString(), inputModel, inputModel.Description, null), inputModel.ListMedia);
        }

        /// <summary>
        /// Saves the album; the file names, when the form posts them, replace the album's.
        /// </summary>
        public void SaveAlbumMedia(MediaInputModel inputModel)
        {
            Update(inputModel.IDAlbum, inputModel, inputModel.Description, null);
            // A missing list, or one holding only blank names, leaves the stored files untouched.
            // Otherwise the old names are all deleted and the new list is written in their place,
            // so the lists are not merged.
            if (inputModel.ListMedia != null && inputModel.ListMedia.Any(f => !string.IsNullOrEmpty(f)))
            {
                DBHelper.Execute("DELETE FROM MediaFiles WHERE EntryID = @p0", inputModel.IDAlbum);
                SaveFiles(inputModel.IDAlbum, inputModel.ListMedia);
            }
        }

        private static void SaveFiles(int idAlbum, IEnumerable<string> fileNames)
        {
            // A null list counts as empty, and blank names are skipped.
            foreach (string fileName in (fileNames ?? new string[0]).Where(f => !string.IsNullOrEmpty(f)))
                DBHelper.Execute("INSERT INTO MediaFiles (EntryID, FileName) VALUES (@p0, @p1)", idAlbum, fileName);
        }

        public List<AlbumFileInputModel> getListAlbumByUserID(int accountID, MediaParameterTypes type)
        {
            return ListOf(accountID, type.ToString());
        }

        public MediaInputModel getDefaultAlbumByUserID(int accountID, MediaParameterTypes type)
        {
            return Album(Newest(accountID, type.ToString()));
        }

        public MediaInputModel getAlbum(int idAlbum)
        {
            return Album(One(idAlbum));
        }

        // The album answers its files too.
        public MediaInputModel getListMediaInAlbum(int idAlbum)
        {
            return getAlbum(idAlbum);
        }

        private static MediaInputModel Album(DataRow row)
        {
            var album = Read(row, new MediaInputModel());
            if (album != null)
            {
                album.IDAlbum = Convert.ToInt32(row["EntryID"]);
                album.MediaType = (string)row["EntryType"];
                album.Description = row["Content"] as string;
                // ORDER BY MediaFileID returns the files in the order they were added.
                album.ListMedia = DBHelper.Query("SELECT FileName FROM MediaFiles WHERE EntryID = @p0 ORDER BY MediaFileID", album.IDAlbum).Rows.Cast<DataRow>().Select(r => (string)r[0]).ToList();
            }
            return album;
        }
    }
}
