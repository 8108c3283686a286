/*
 * Stores, edits and reads video entries through the inherited entry operations, passing the entry
 * type "Video" when creating and listing. Video turns each fetched row into a VideoInputModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class VideoService : EntryService, IVideoService
    {
        public void CreateVideo(VideoInputModel inputModel, int accountID)
        {
            Insert(accountID, "Video", inputModel, inputModel.Description, inputModel.UrlVideo);
        }

        public void EditVideo(VideoInputModel inputModel)
        {
            Update(inputModel.IDVideo, inputModel, inputModel.Description, inputModel.UrlVideo);
        }

        public VideoInputModel getDefaultVideoByUserID(int accountID)
        {
            return Video(Newest(accountID, "Video"));
        }

        public VideoInputModel GetVideo(int idVideo)
        {
            return Video(One(idVideo));
        }

        public List<AlbumFileInputModel> GetMyVideoList(int accountID)
        {
            return ListOf(accountID, "Video");
        }

        /// <summary>
        /// Read fills the shared fields first, and when it yields null the video columns are
        /// skipped and null reaches the caller. A DBNull Content or Url becomes null through the as
        /// casts, while a DBNull EntryID makes Convert.ToInt32 throw.
        /// </summary>
        private static VideoInputModel Video(DataRow row)
        {
            var video = Read(row, new VideoInputModel());
            if (video != null)
            {
                video.IDVideo = Convert.ToInt32(row["EntryID"]);
                video.Description = row["Content"] as string;
                video.UrlVideo = row["Url"] as string;
            }
            return video;
        }
    }
}
