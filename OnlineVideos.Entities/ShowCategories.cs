/*
 * A show category; CategoriesByShowID links shows to it by id.
 */
namespace OnlineVideos.Entities
{
    public class ShowCategories
    {
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
    }
}
