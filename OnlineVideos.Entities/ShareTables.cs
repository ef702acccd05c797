namespace OnlineVideos.Entities
{
    /// <summary>
    /// Names a table that blog entries carry rows for, and the order in which they are read.
    /// </summary>
    public class ShareTables
    {
        public string TableName { get; set; }
        public int TableOrder { get; set; }
    }
}
