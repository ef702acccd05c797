using System;

namespace OnlineVideos.Entities
{
    /// <summary>
    /// Describes the image download of a blog entry; it is never stored.
    /// </summary>
    public class DownloadPivot
    {
        public string title { get; set; }
        public string DownLoadVideoImage { get; set; }
        public Uri Downloaduri { get; set; }
    }
}
