// Stand-in for Mono.Android's runtime, the framework's own resource ids and Java.Lang members
// that the app calls; no Android runtime runs on these machines.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// On Android this rewrites a library's resource ids with the app's. Here the app's
        /// Resource class keeps the library's numbers, so there is nothing to rewrite.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android
{
    /// <summary>
    /// The framework's resource ids (android.R), with Android's numbers.
    /// </summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Tabcontent = 16908305;
            public const int Tabhost = 16908306;
            public const int Tabs = 16908307;
            public const int Title = 16908310;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static long CurrentTimeMillis()
        {
            return System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
