/*
 * Keeps a per-ID history in Historys.xml in the user's Documents folder, as History elements with
 * an id attribute under a Historys root. savemoviehistory is the entry point: it creates the file
 * on first use, appends an entry for an unseen ID, and for a known ID calls updatexml, which flips
 * that entry's text between "0" and "1". checkxml only reports whether an ID is present. Each call
 * reloads and resaves the whole file, and every I/O or parse failure is swallowed, so callers get
 * no error signal.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;


namespace OnlineVideos.Library
{
    public static class SaveHistory
    {
        /// <summary>
        /// Shared by all three methods; changing it points the history at a different file.
        /// </summary>
        public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"Historys.xml");
        public static void savemoviehistory(string ID)
        {
            try
            {
                if (System.IO.File.Exists(path))
                { 
                     
                    // checkxml and updatexml each load the file themselves, so this path reads it
                    // twice.
                    if(checkxml(ID))
                    { 
                         updatexml(ID); 
                    } 
                    else
                    {
                        XDocument xdoc = XDocument.Load(path);
                        // A new entry has empty text, so its first update sets "0" and the next
                        // sets "1".
                        xdoc.Root.Add(new XElement("History",
                        new XAttribute("id", ID)));

                        xdoc.Save(path);
                    }
                }
                else
                {
                    XDocument xdoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                      new XElement("Historys",
                        new XElement("History",
                          new XAttribute("id", ID)
                        )));
                    xdoc.Save(path);
                }
            }
            catch (System.Exception)
            {
                
            }
           
        }
        public static void updatexml(string ID)
        {
            try
            {
                XDocument xdoc = XDocument.Load(path);

                var temp = xdoc.Root.Elements("History").Where(i => i.Attribute("id").Value == ID).ToList();
                // Only the first match is toggled; later entries with the same id keep their
                // value.
                if (temp.Count() > 0)
                {
                    if(temp[0].Value == "0")
                        temp[0].Value = "1";
                    else
                        temp[0].Value = "0";
                } 
                // Saves even when nothing matched, rewriting the file with the same content.
                xdoc.Save(path);
            }
            catch (System.Exception)
            {
                
            }
        }
        public static bool checkxml(string ID)
        {
            bool check = false;

            try
            {
                if (System.IO.File.Exists(path))
                {
                    XDocument movie = XDocument.Load(path);
                    // Takes every child of any Historys element, not only History elements.
                    var  fileNodes  = movie.Descendants("Historys").Elements();

                    XElement node = fileNodes.Where(p => p.Attribute("id").Value == ID).FirstOrDefault();

                    if (node != null)
                        check = true;
                }
            }
            catch (System.Exception)
            {
                
            }
          
            // False covers both a missing file and any failure while reading it.
            return check;
        }
    }
}
