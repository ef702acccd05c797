using System.Collections.Generic;
using OnlineVideos.Entities;

namespace PicasaMobileInterface
{
    /// <summary>
    /// One blog entry as LoadData reads it. DownLoadFromBlog walks these properties in the order
    /// written here: the show first, then its category before the link that takes its id.
    /// </summary>
    public class DownloadBlogInfo
    {
        public ShowList show { get; set; }
        public ShowCategories category { get; set; }
        public CategoriesByShowID categoriesbyshowid { get; set; }
        public List<PlayListTable> Play { get; set; } = new List<PlayListTable>();
        public List<ShowLinks> showlinks { get; set; } = new List<ShowLinks>();
        public DownloadPivot downLoad { get; set; }
        public Extraparam extra { get; set; }
    }
}
