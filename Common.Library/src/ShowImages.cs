/*
 * Each Flickr image URL kind carries a ConditionType attribute, whose second argument names a
 * completion handler for that kind's image bytes. FlickrPivotImageUrl alone has "2" as its first
 * argument.
 */
using OnlineVideos.Entities;

namespace Common.Library
{
    public enum ShowImages
    {
        /// <summary>
        /// This member has no ConditionType attribute, so reading that attribute from it finds
        /// nothing.
        /// </summary>
        empty=0,
        [ConditionType("","SendImageBytesToAppCompleted")]
        FlickrImageUrl=1,
        [ConditionType("2","SendPovitImageBytesToAppCompleted")]
        FlickrPivotImageUrl=2,
        [ConditionType("","SendPeopleImageBytesToAppCompleted")]
        FlickrPersonImageUrl=3,
        [ConditionType("","SaveStoryImageBytesToAppCompleted")]
        FlickrStoryImageUrl=4,
        [ConditionType("","SaveQuizImageBytesToAppCompleted")]
        FlickrQuizImageUrl=5
    }
}
