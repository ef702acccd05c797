using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using SQLite;

namespace OnlineVideos.Data
{
    public static class Constants
    {
        /// <summary>
        /// The app's database in its personal folder; DataHelper installs the bundled copy here.
        /// </summary>
        public static string DatabasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "OnlineMoviesDb.sqlite");
        public static SQLiteAsyncConnection connection = new SQLiteAsyncConnection(DatabasePath);
        /// <summary>
        /// Image URLs of the blog entries that DownLoadClick stores.
        /// </summary>
        public static List<string> SaveSelectedUrls = new List<string>();
        public static Timer Timer;
        public static Timer Timernew;
        /// <summary>
        /// How many shows the last background download stored.
        /// </summary>
        public static int MovieCount;
        public static Stream DataBaseStream;
        public static Stream HelpMenuStream;
        public static Stream HelpStream;
    }
}
