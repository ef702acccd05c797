// Stand-in for Android's Context, Intent and resources: ids resolve by name through the app's
// Resource class to the files of its Resources and Assets folders, copied beside the build.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.Res;
using Android.Util;

namespace Android.Content
{
    public abstract class Context
    {
        public const string NotificationService = "notification";

        public virtual Context ApplicationContext { get { return Application.Context; } }
        public Resources Resources { get { return Resources.App; } }
        public AssetManager Assets { get { return AssetManager.App; } }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public void StartActivity(Intent intent)
        {
            Host.Start(intent);
        }

        public object GetSystemService(string name)
        {
            // Only the notification service is known here; any other name gives null, unlike
            // Android, which returns its other system services too.
            return name == NotificationService ? NotificationManager.Instance : null;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000
    }

    public class Intent
    {
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Type Component { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            // The flags are only stored: starting the intent ignores them, so ClearTop does not
            // finish the activities above an existing instance as it does on Android.
            Flags = flags;
            return this;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        internal static readonly Resources App = new Resources();
        /// <summary>
        /// The app's Resource class, set by the host when it starts the app.
        /// </summary>
        internal static Type AppResource;
        internal static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Fixed at density 3.0 and 1080 pixels wide, where Android reports the device's own
        /// display.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { Density = 3.0f, WidthPixels = 1080 };

        /// <summary>
        /// The name of the field of the app's Resource.kind that holds id.
        /// </summary>
        internal static string Name(string kind, int id)
        {
            FieldInfo field = Fields(kind).FirstOrDefault(f => (int)f.GetValue(null) == id);
            if (field == null)
            {
                throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            }
            return field.Name;
        }

        /// <summary>
        /// Resolves "@+id/name", "@id/name" and "@android:id/name" to an id.
        /// </summary>
        internal static int Id(string reference)
        {
            string name = reference.Substring(reference.IndexOf('/') + 1);
            FieldInfo field = reference.StartsWith("@android:")
                ? typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                : Fields("Id").FirstOrDefault(f => f.Name == name);
            if (field == null)
            {
                throw new NotFoundException("Unknown id " + reference);
            }
            return (int)field.GetValue(null);
        }

        static FieldInfo[] Fields(string kind)
        {
            Type type = AppResource == null ? null : AppResource.GetNestedType(kind);
            return type == null ? new FieldInfo[0] : type.GetFields();
        }

        /// <summary>
        /// The file of resource id in Resources/folder, whatever its extension.
        /// </summary>
        internal static string File(string folder, string kind, int id)
        {
            string name = Name(kind, id);
            string dir = Path.Combine(Folder, folder);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                throw new NotFoundException("File " + folder + "/" + name + " not found");
            }
            return file;
        }

        public string GetString(int id)
        {
            string name = Name("String", id);
            XElement value = XDocument.Load(Path.Combine(Folder, "values", "Strings.xml")).Root.Elements("string")
                .FirstOrDefault(s => (string)s.Attribute("name") == name);
            if (value == null)
            {
                throw new NotFoundException("String resource " + name + " not found");
            }
            return value.Value;
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public class AssetManager
    {
        internal static readonly AssetManager App = new AssetManager();
        internal static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Assets");
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public float Density { get; set; }
        public int WidthPixels { get; set; }
    }
}
