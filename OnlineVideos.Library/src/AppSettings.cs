using System.IO;
using System.Xml.Linq;
using OnlineVideos.Data;

namespace OnlineVideos.Library
{
    /// <summary>
    /// The app's settings. AppName lives for the run; the others are kept in the section
    /// "Elements" of a settings file beside the database, so they survive a restart.
    /// </summary>
    public static class AppSettings
    {
        public static string path = Path.Combine(Path.GetDirectoryName(Constants.DatabasePath), "Settings.xml");
        static readonly object sync = new object();

        public static string AppName { get; set; }
        public static string ProjectName { get { return AppName; } }
        public static string SearchText { get { return GetValue("SearchText"); } set { SetValue("SearchText", value); } }
        /// <summary>
        /// "True" once a background download is done.
        /// </summary>
        public static string StopTimer { get { return GetValue("StopTimer"); } set { SetValue("StopTimer", value); } }
        public static bool DataBaseFlag { get { return GetValue("DataBaseFlag") == "True"; } set { SetValue("DataBaseFlag", value.ToString()); } }
        /// <summary>
        /// The feed of new shows, seeded by AppInitialize.CheckElementSection.
        /// </summary>
        public static string ShowsBlogUrl { get { return GetValue("ShowsBlogUrl"); } set { SetValue("ShowsBlogUrl", value); } }

        internal static XElement Section(XDocument doc)
        {
            return doc.Root.Element("Elements");
        }

        internal static XDocument Load()
        {
            return File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Settings"));
        }

        /// <summary>
        /// A setting that is not written yet reads as empty.
        /// </summary>
        static string GetValue(string name)
        {
            lock (sync)
            {
                XElement section = Section(Load());
                XElement element = section == null ? null : section.Element(name);
                return element == null ? string.Empty : element.Value;
            }
        }

        internal static void SetValue(string name, string value)
        {
            lock (sync)
            {
                XDocument doc = Load();
                if (Section(doc) == null)
                {
                    doc.Root.Add(new XElement("Elements"));
                }
                Section(doc).SetElementValue(name, value ?? string.Empty);
                doc.Save(path);
            }
        }
    }
}
