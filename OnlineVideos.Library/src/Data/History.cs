using OnlineVideos.Library;

namespace OnlineVideos.Data
{
    /// <summary>
    /// The movie history that SaveHistory keeps, as the blog download writes to it.
    /// </summary>
    public class History
    {
        public void SaveMovieHistory(string id, string _)
        {
            SaveHistory.savemoviehistory(id);
        }
    }
}
