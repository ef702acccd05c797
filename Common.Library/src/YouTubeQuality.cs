/*
 * Lists three video resolutions from lowest to highest, valued 0 to 2.
 */
namespace Common.Library
{
    public enum YouTubeQuality
    {
        Quality480P,
        Quality720P,
        Quality1080P
    }
}
