/*
 * Lists 24 application identifiers, valued 0 to 23 in declaration order. Because none has an
 * explicit value, inserting or reordering a member shifts every later member's integer value.
 */
namespace Common.Library
{
    public enum Apps
    {
        Kids_TV_Shows,
        Kids_TV_Pro,
        Cricket_Videos,
        Bollywood_World,
        Bollywood_Movies,
        Video_Games,
        DownloadManger,
        Story_Time,
        Vedic_Library,
        Driving_Test,
        Driving_Exam,
        Recipe_Shows,
        Online_Education,
        Animation_Planet,
        Indian_Cinema,
        Bollywood_Music,
        Yoga_and_Health,
        Fitness_Programs,
        World_Dance,
        Web_Tile,
        Video_Mix,
        Kids_TV,
        Story_Time_Pro,
        Indian_Cinema_Pro
    }
   
}
