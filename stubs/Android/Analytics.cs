// Stand-ins for the two analytics services the app starts, Xamarin Insights and the Google
// Analytics wrapper GAService: they keep what they are given and send nothing.
using System.Collections.Generic;
using Android.Content;

namespace Xamarin
{
    public static class Insights
    {
        public static string ApiKey { get; private set; }
        public static string Identity { get; private set; }
        public static readonly List<KeyValuePair<string, IDictionary<string, string>>> Tracked = new List<KeyValuePair<string, IDictionary<string, string>>>();

        public static void Initialize(string apiKey, Context appContext)
        {
            ApiKey = apiKey;
        }

        public static void Identify(string uid, IDictionary<string, string> table)
        {
            Identity = uid;
        }

        public static void Track(string trackIdentifier, IDictionary<string, string> table)
        {
            Tracked.Add(new KeyValuePair<string, IDictionary<string, string>>(trackIdentifier, table));
        }
    }
}

namespace OnlineVideos.Control
{
    public class GAService
    {
        static readonly GAService instance = new GAService();

        public Context Context { get; private set; }

        public static GAService GetGASInstance()
        {
            return instance;
        }

        public void Initialize(Context context)
        {
            Context = context;
        }
    }
}
