namespace OnlineVideos.Entities
{
    /// <summary>
    /// A playlist row of a show; the times are "hh:mm:ss" text.
    /// </summary>
    public class PlayListTable
    {
        public int ShowID { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }
}
