using Android.App;
using OnlineVideos.Library;

namespace OnlineVideos
{
    public class AppInitialize
    {
        /// <summary>
        /// On the first launch the settings file lacks its section: it is written with its
        /// defaults and the shows feed URL from the app's strings. Later launches keep it.
        /// </summary>
        public void CheckElementSection()
        {
            if (AppSettings.Section(AppSettings.Load()) == null)
            {
                AppSettings.ShowsBlogUrl = Application.Context.GetString(Resource.String.Primaryshowsfromblog);
                AppSettings.DataBaseFlag = false;
                AppSettings.StopTimer = "False";
                AppSettings.SearchText = string.Empty;
            }
        }
    }
}
