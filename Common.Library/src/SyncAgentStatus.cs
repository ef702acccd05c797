/*
 * Enumerates nineteen sync agent tasks, valued 0 to 18 in declaration order. They cover downloads,
 * uploads and updates of shows, people, ratings and preferences, as well as live tile work and
 * deletion of isolated folders.
 */
namespace Common.Library
{
    public enum SyncAgentStatus
    {
        RestoreStory,
        DownloadFavourites,
        DownloadPeople,
        UpdatePeople,
        DownloadShows,
        UpdateShows,
        UploadStory,
        UploadFavourites,
        LiveTileUpdate,
        UpDateLiveTile,
        DownloadParentalControlPreferences,
        UploadParentalControlPreferences,
        UploadSearch,
        UploadRatingForShows,
        UploadRatingForVideos,
        DownloadRatingForShows,
        DownloadRatingForVideos,
        UpdateBlogUserNameandPassword,
        DeleteIsolatedFoldersAndFiles
        
    }
}
