namespace PicasaMobileInterface
{
    /// <summary>
    /// What a blog entry shows besides its rows: its number in the load, cover image and tile
    /// text. It stays out of OnlineVideos.Entities, whose types are all tables.
    /// </summary>
    public class Extraparam
    {
        public int Id { get; set; }
        public string ImageUrl { get; set; }
        public string TileDesc { get; set; }
        public string Title { get; set; }
    }
}
