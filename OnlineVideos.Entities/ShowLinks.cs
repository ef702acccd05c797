/*
 * A table row holding only the id of a show.
 */
namespace OnlineVideos.Entities
{
    public class ShowLinks
    {
        public int ShowID { get; set; }
    }
}
