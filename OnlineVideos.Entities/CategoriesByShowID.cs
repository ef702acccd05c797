namespace OnlineVideos.Entities
{
    /// <summary>
    /// Links a show to its category.
    /// </summary>
    public class CategoriesByShowID
    {
        public int ShowID { get; set; }
        public int CatageoryID { get; set; }
    }
}
