using System;
using System.Linq;
using OnlineVideos.Data;
using OnlineVideos.Entities;
using OnlineVideos.Library;
using PicasaMobileInterface;

namespace OnlineVideos
{
    /// <summary>
    /// The background download of new shows that SplashActivity's timer starts.
    /// </summary>
    public static class ShowDownloader
    {
        /// <summary>
        /// Stores the shows of the blog feed whose titles are not in ShowList yet, and leaves how
        /// many it stored in Constants.MovieCount; an unreachable feed stores nothing.
        /// </summary>
        public static void StartBackgroundDownload()
        {
            try
            {
                var titles = Constants.connection.Table<ShowList>().ToListAsync().Result.Select(s => s.Title).ToList();
                var list = DownLoadFromBlog.LoadData(AppSettings.ShowsBlogUrl);
                Constants.SaveSelectedUrls = list.Where(d => !titles.Contains(d.show.Title)).Select(d => d.extra.ImageUrl).ToList();
                DownLoadFromBlog.DownLoadClick(list);
                Constants.MovieCount = Constants.connection.Table<ShowList>().CountAsync().Result - titles.Count;
            }
            catch (Exception)
            {
                Constants.MovieCount = 0;
            }
            AppSettings.StopTimer = "True";
        }
    }
}
