/*
 * Holds a blog's title and address as two settable string properties.
 */
namespace PicasaMobileInterface
{
    public class BlogDetails
    {
        public string title { set; get; }
        public string url { set; get; }
    }
}
