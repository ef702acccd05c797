// Stand-in for Android.Graphics, Android.Media and Android.Net members the app calls: colours are
// parsed as Android parses them, and fonts must exist among the app's files.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        Color(int argb)
        {
            this.argb = argb;
        }

        public int ToArgb()
        {
            return argb;
        }

        /// <summary>
        /// Takes "#RRGGBB" (opaque) or "#AARRGGBB"; anything else throws.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Colour names that Android also accepts, such as "red", throw here.
            if (colorString == null || !Regex.IsMatch(colorString, "^#([0-9a-fA-F]{6}|[0-9a-fA-F]{8})$"))
            {
                throw new ArgumentException("Unknown color: " + colorString);
            }
            uint value = uint.Parse(colorString.Substring(1), NumberStyles.HexNumber);
            return new Color((int)(colorString.Length == 7 ? value | 0xFF000000 : value));
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0
    }

    public class Typeface
    {
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            string file = System.IO.Path.Combine(AssetManager.Folder, path);
            if (!File.Exists(file))
            {
                throw new Java.Lang.RuntimeException("Font asset not found " + path);
            }
            // The font file is only checked for, never read.
            return new Typeface();
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Notification = 2
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            return Android.Net.Uri.Parse("content://settings/system/notification_sound");
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string uriString;

        Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return uriString;
        }
    }
}

namespace Java.Lang
{
    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }
}
