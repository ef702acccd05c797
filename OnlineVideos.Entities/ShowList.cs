using System;

namespace OnlineVideos.Entities
{
    /// <summary>
    /// One show; TileImage names its image file, "ShowID.jpg".
    /// </summary>
    public class ShowList
    {
        public int ShowID { get; set; }
        public string Title { get; set; }
        public string TileImage { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
