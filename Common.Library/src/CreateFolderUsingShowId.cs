/*
 * Names two image URL kinds as 1 and 2, with empty1 at 0.
 */
namespace Common.Library
{
    public enum CreateFolderUsingShowId
    {
        empty1=0,
        FlickrStoryImageUrl=1,
        FlickrQuizImageUrl=2
    }
}
