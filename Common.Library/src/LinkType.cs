/*
 * Lists six content link kinds, valued 0 to 5 in declaration order.
 */
namespace Common.Library
{
    public enum LinkType
    {
        Movies,
        Songs,
        Audio,
        Quiz,
        Images,
        Comedy
    }
}
