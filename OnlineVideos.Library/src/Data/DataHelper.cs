using System.IO;
using OnlineVideos.Library;

namespace OnlineVideos.Data
{
    /// <summary>
    /// Installs the files the app ships from the streams that the app puts into Constants.
    /// </summary>
    public class DataHelper
    {
        public void MoveReferenceDatabase()
        {
            // The pooled connection is closed first, so that it opens the new file next time.
            Constants.connection.CloseAsync().Wait();
            WriteFile(Constants.DataBaseStream, Constants.DatabasePath);
        }

        public void CopyXml()
        {
            string folder = Path.GetDirectoryName(Constants.DatabasePath);
            WriteFile(Constants.HelpMenuStream, Path.Combine(folder, "HelpMenu.xml"));
            WriteFile(Constants.HelpStream, Path.Combine(folder, "Help.xml"));
        }

        /// <summary>
        /// Removes the history, whose ids belong to the database just replaced.
        /// </summary>
        public void Deletexml()
        {
            if (File.Exists(SaveHistory.path))
            {
                File.Delete(SaveHistory.path);
            }
        }

        static void WriteFile(Stream stream, string path)
        {
            using (stream)
            using (var file = File.Create(path))
            {
                stream.CopyTo(file);
            }
        }
    }
}
