/*
 * Fetches a syndication feed from a URL and turns each visible entry into a DownloadBlogInfo. Each
 * entry's description is split into a tile text and an XML payload, and the payload's NewDataSet
 * children are mapped onto entity properties by reflection, using the table names stored in
 * ShareTables. LoadData fills the shared static DownloadList, which callers then pass to
 * DownLoadClick. For each URL in Constants.SaveSelectedUrls, DownLoadClick assigns category and
 * show IDs from the current database contents, starts an image download saved as "<ShowID>.jpg",
 * stores the entities through SaveToDatabase and writes a history record. Exceptions inside these
 * methods are caught and discarded, so a failure mid-way leaves whatever work was already done in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using OnlineVideos.Entities;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using System.Threading.Tasks;
using Common.Library;
using OnlineVideos.Data;
using OnlineVideos.Library;

namespace PicasaMobileInterface
{
    public static class DownLoadFromBlog
    {
        /// <summary>
        /// One list instance shared by every call. LoadData clears and refills it and returns this
        /// same object, so a list a caller got earlier changes when LoadData runs again.
        /// </summary>
        public static List<DownloadBlogInfo> DownloadList=new List<DownloadBlogInfo>();

        /// <summary>
        /// Returns DownloadList holding one entry per feed item not tagged "hide". If an exception
        /// occurs, the entries added before it are still returned.
        /// </summary>
        public static List<DownloadBlogInfo> LoadData(string url)
        {
            try
            {
                // The previous results are discarded before the feed is fetched, so a failed fetch
                // returns an empty list rather than stale entries.
                if(DownloadList.Count!=0)
                {
                    DownloadList.Clear();
                }
                string result=string.Empty;
                int extraid=0;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = HttpMethod.Get;
               // The async request is waited on through Task.Run(...).Result, which blocks the
               // calling thread until the response arrives.
               HttpWebResponse response =(HttpWebResponse)Task.Run(async () =>
                   await request.GetResponseAsync()).Result;
                Stream str = response.GetResponseStream();

               
                // The feed is read from the response stream before the response is disposed,
                // because disposing the response closes that stream.
                var data = Task.Run(async () =>
                    await SyndicationFeed.Load(str)).Result;
                response.Dispose();

                // With no feed parsed, the list cleared above is returned empty.
                if(data==null)
                {
                    return DownloadList;
                }
               
                
                // "??" separates the human-readable text from the XML payload. For example, "Great
                // show??<NewDataSet>…</NewDataSet>" gives text[0] = "Great show" and text[1] = the
                // XML.
                string[] delimiterChars = { "??"};
                if(data.Count()>0)
                {
                    foreach (var v in data)
                    {
                        // An entry carrying the category "hide" is skipped entirely and doesn't
                        // advance extraid.
                        bool hide = false;
                        foreach(string s in v.Category)
                        {
                            if(s=="hide")
                            {
                                hide = true;
                            }
                        }
                        if(hide)
                        {
                            continue;
                        }
                            int j = 0;
                            string[] text = new string[2];
                            var dinfo = new DownloadBlogInfo() { extra = new Extraparam() };
                            result = System.Net.WebUtility.HtmlDecode(Regex.Replace(v.Description, "<[^>]+?>", ""));

                            var htmldoc = new HtmlDocument();
                            htmldoc.LoadHtml(v.Description);
                            var imgTags = htmldoc.DocumentNode.DescendantNodes().Where(i => i.Name == "img");
                            // When several img tags carry a src, the last one wins and becomes the
                            // entry's image URL.
                            foreach (var imgTag in imgTags)
                            {
                                if (imgTag.OuterHtml.Contains("src"))
                                {
                                    dinfo.extra.ImageUrl = imgTag.Attributes["src"].Value;
                                }
                            }

                            foreach (string item in result.Split(delimiterChars, StringSplitOptions.None))
                            {
                                text[j] = item;
                                j++;
                            }
                            // The ids are 1-based and count only the visible entries of this call:
                            // the first shown item gets 1, the second gets 2, and so on.
                            extraid++;
                            dinfo.extra.Id = extraid;
                            // DTD processing is prohibited, so a payload containing a DOCTYPE
                            // fails to load and the exception ends the whole load.
                            XDocument xmldoc = XDocument.Load(XmlReader.Create(new StringReader(text[1]), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));

                            // ShareTables lists which entity tables may appear in the payload, in
                            // TableOrder. The result is read synchronously from the database
                            // connection.
                            var table =  Constants.connection.Table<ShareTables>().OrderBy(ib => ib.TableOrder);
                            List<ShareTables> list =  table.ToListAsync().Result;
                            // The two collection properties are created only for the "Video Mix"
                            // project; for other project names they stay as DownloadBlogInfo
                            // leaves them.
                            if (AppSettings.ProjectName == "Video Mix")
                            {
                                dinfo.Play = new List<PlayListTable>();
                                dinfo.showlinks = new List<ShowLinks>();
                            }
                            // Grouping by TableName collapses duplicate rows, so each table name
                            // is processed once.
                            var sharedata = list.GroupBy(i => i.TableName);
                            foreach (var tableGroup in sharedata)
                            {
                                XElement dbelement = null;
                                // The entity type is resolved by name in the OnlineVideos.Entities
                                // assembly. A matching InsertData<T> instance is built so its
                                // XMLToEntity can parse that table's element.
                                Type dbstype = Assembly.Load(new AssemblyName("OnlineVideos.Entities")).GetType("OnlineVideos.Entities." + tableGroup.Key);
                                var obj = Activator.CreateInstance(dbstype);
                                Type gtype = typeof(InsertData<>);
                                Type[] bt = new Type[] { dbstype };
                                var instance = Activator.CreateInstance(gtype.MakeGenericType(bt));
                                // PlayListTable and ShowLinks can occur many times in the payload,
                                // and every matching element is converted and appended. Any other
                                // table contributes only its first matching element.
                                if (tableGroup.Key == "PlayListTable")
                                {
                                    List<XElement> itemelements = xmldoc.Descendants("NewDataSet").Elements().Where(i => i.Name == tableGroup.Key).ToList();
                                    InsertData<PlayListTable> pi = new InsertData<PlayListTable>();
                                    foreach (var items in itemelements)
                                    {
                                        dinfo.Play.Add(pi.XMLToEntity(items.ToString()));
                                    }
                                    continue;
                                }
                                else if (tableGroup.Key == "ShowLinks")
                                {
                                    List<XElement> itemelements = xmldoc.Descendants("NewDataSet").Elements().Where(i => i.Name == tableGroup.Key).ToList();
                                    InsertData<ShowLinks> pi = new InsertData<ShowLinks>();
                                    foreach (var items in itemelements)
                                    {
                                        dinfo.showlinks.Add(pi.XMLToEntity(items.ToString()));
                                    }
                                    continue;
                                }
                                else
                                {
                                    dbelement = xmldoc.Descendants("NewDataSet").Elements().Where(i => i.Name == tableGroup.Key).FirstOrDefault();
                                }
                                if (dbelement != null)
                                {
                                    String prop = string.Empty;
                                    var typeInfo = instance.GetType().GetTypeInfo();
                                    // The parsed entity goes into the first property of
                                    // DownloadBlogInfo whose declared type equals the entity type;
                                    // a table with no such property leaves prop empty.
                                    foreach (PropertyInfo p in dinfo.GetType().GetRuntimeProperties().ToArray())
                                    {
                                        if (p.PropertyType == dbstype)
                                        {
                                            prop = p.Name;
                                            break;
                                        }
                                    }
                                    // XMLToEntity is called by reflection because the entity type
                                    // is known only at run time. It receives the element's XML
                                    // text and returns the typed entity.
                                    var method = typeInfo.GetDeclaredMethod("XMLToEntity");
                                    obj = method.Invoke(instance, new Object[] { dbelement.ToString() });
                                    var property = dinfo.GetType().GetRuntimeProperty(prop);
                                    property.SetValue(dinfo, obj, null);
                                }
                            }
                            // Built after the table mapping because the title comes from show,
                            // which the ShowList element of the payload fills in.
                            dinfo.downLoad = new OnlineVideos.Entities.DownloadPivot();
                            dinfo.extra.TileDesc = text[0];
                            dinfo.extra.Title = dinfo.show.Title;
                            dinfo.downLoad.title = dinfo.show.Title;
                            dinfo.downLoad.DownLoadVideoImage = dinfo.extra.ImageUrl;
                            // The download target is the entry's image URL, so an entry whose
                            // description held no img src can't form this Uri.
                            dinfo.downLoad.Downloaduri = new Uri(dinfo.extra.ImageUrl);

                            DownloadList.Add(dinfo);
                    }
                }
                else
                {
                    foreach (var dr in DownloadList)
                    {
                        if(dr.extra.Title=="get more..")
                        {
                            DownloadList.Remove(dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return DownloadList;
        }

        /// <summary>
        /// Stores every entity held by di. The Play and showlinks collections go in through
        /// InsertAllAsync, and each other non-null entity-typed property goes in through
        /// InsertData&lt;T&gt;.Insert. A property set to null beforehand, such as a category
        /// DownLoadClick found already stored, is skipped.
        /// </summary>
        private static void SaveToDatabase(DownloadBlogInfo di)
        {            
            try
            {
                foreach (PropertyInfo p in di.GetType().GetProperties())
                {
                    
                    Type dstype = Assembly.Load(new AssemblyName("OnlineVideos.Entities")).GetType("OnlineVideos.Entities." + p.PropertyType.Name);
                   
                    if (p.Name == "Play")
                    {
                        try
                        {
                            // Drops the fractional part of each time: "00:01:23.500" becomes
                            // "00:01:23". If this loop throws, the remaining entries keep their
                            // original text but are still inserted.
                            for (int i = 0; i < di.Play.Count; i++)
                            {
                                di.Play[i].StartTime = di.Play[i].StartTime.Split('.')[0];
                                di.Play[i].EndTime = di.Play[i].EndTime.Split('.')[0];
                            }
                        }
                        catch(Exception ex)
                        {
                            
                        }
                        // The insert task is started and not awaited, so SaveToDatabase returns
                        // before the rows are written.
                        Task.Run(async () => await Constants.connection.InsertAllAsync(di.Play));
                        continue;
                    }
                    if (p.Name == "showlinks")
                    {
                        Task.Run(async () => await Constants.connection.InsertAllAsync(di.showlinks));
                        continue;
                    }
                    
                    // DownloadPivot only describes the download itself and is never stored as a
                    // table row.
                    if (dstype != null && (dstype.Name != "DownloadPivot"))
                    {
                        if (di.GetType().GetProperty(p.Name).GetValue(di, null) != null)
                        {
                            Type gtype = typeof(InsertData<>);
                            Type[] bt = new Type[] { dstype };
                            var instance = Activator.CreateInstance(gtype.MakeGenericType(bt));
                            // The entity is handed to InsertData<T> through its ParameterList
                            // property, and Insert then writes it.
                            instance.GetType().GetProperty("ParameterList").SetValue(instance, di.GetType().GetProperty(p.Name).GetValue(di, null), null);
                            instance.GetType().GetMethod("Insert").Invoke(instance, null);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// For each selected image URL, picks the first entry with that ImageUrl and fixes up its
        /// IDs before saving it. maxvalue carries the category ID from the ShowCategories branch to
        /// the CategoriesByShowID branch, so that branch relies on ShowCategories being visited
        /// first.
        /// </summary>
        public static void DownLoadClick(List<DownloadBlogInfo> DbList)
        {
            try
            {
                foreach (var imageurl in Constants.SaveSelectedUrls)
                {
                    DownloadBlogInfo di = DbList.Where(i => i.extra.ImageUrl == imageurl).FirstOrDefault();
                    int maxvalue = 0;

                    WebClient wb = new WebClient();
                    foreach (PropertyInfo p in di.GetType().GetProperties())
                    {
                        var entities = Assembly.Load(new AssemblyName("OnlineVideos.Entities"));
                          
                        if (p.Name == "Play")
                        {
                            // Playlist rows are linked to whatever ShowID the show holds when this
                            // property is visited.
                            foreach (OnlineVideos.Entities.PlayListTable pt in di.Play)
                            {
                                pt.ShowID = di.show.ShowID;
                            }
                            continue;
                        }
                        if (p.Name == "showlinks")
                        {
                            foreach (OnlineVideos.Entities.ShowLinks sl in di.showlinks)
                            {
                                sl.ShowID = di.show.ShowID;
                            }
                            continue;
                        }
                        if (entities.GetType("OnlineVideos.Entities." + p.PropertyType.Name) != null && di.GetType().GetProperty(p.Name).GetValue(di, null) != null)
                        {
                            // The category table is read once per entry so its names can be
                            // compared with the entry's category name.
                            if (p.PropertyType.Name == "ShowCategories")
                            {
                                IQueryable<ShowCategories> lst =  Constants.connection.Table<ShowCategories>().ToListAsync().Result.AsQueryable();
                                // When a category with the same name already exists, its id is
                                // reused. The entry's category is then dropped, so SaveToDatabase
                                // stores no second row for it.
                                if (lst.Where(i => i.CategoryName == di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("CategoryName").GetValue(di.GetType().GetProperty(p.Name).GetValue(di, null), null).ToString()).ToList().Count > 0)
                                {
                                    ShowCategories existingCategory = lst.Where(i => i.CategoryName == di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("CategoryName").GetValue(di.GetType().GetProperty(p.Name).GetValue(di, null), null).ToString()).FirstOrDefault();
                                    maxvalue = existingCategory.CategoryID;
                                    di.GetType().GetProperty(p.Name).SetValue(di, null, null);

                                }
                                else
                                {
                                    // A new category gets ID 1 when the table is empty, otherwise
                                    // the highest stored ID plus one. With stored IDs 3 and 7, the
                                    // new category gets 8.
                                    di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("CategoryID").
                                    SetValue(di.GetType().GetProperty(p.Name).GetValue(di, null), Constants.connection.Table<ShowCategories>().FirstOrDefaultAsync().Result == null ? 1 : Constants.connection.Table<ShowCategories>().ToListAsync().Result.Max(i => i.CategoryID) + 1, null);
                                    maxvalue = Convert.ToInt32(di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("CategoryID").GetValue(di.GetType().GetProperty(p.Name).GetValue(di, null), null));
                                }
                            }
                            else if (p.PropertyType.Name == "CategoriesByShowID")
                            {
                                // The link row gets the category ID chosen above, written to the
                                // property as it is spelled on that entity.
                                di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("CatageoryID").SetValue(di.GetType().GetProperty(p.Name).GetValue(di, null), maxvalue, null);
                                // ShowID is 1 when ShowList has no rows yet; otherwise the entry's
                                // own show ID is used.
                                di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("ShowID").SetValue(di.GetType().GetProperty(p.Name).GetValue(di, null), Constants.connection.Table<ShowList>().FirstOrDefaultAsync().Result == null ? 1 : di.show.ShowID, null);
                            }
                            else if (p.PropertyType.Name == "ShowList")
                            {
                                // Same numbering rule as categories: 1 for an empty ShowList, else
                                // the highest ShowID plus one. The tile image name is then derived
                                // from that ID, so ID 12 gives "12.jpg", matching the file name
                                // the image download writes.
                                di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("ShowID").
                                    SetValue(di.GetType().GetProperty(p.Name).GetValue(di, null), Constants.connection.Table<ShowList>().FirstOrDefaultAsync().Result == null ? 1 : Constants.connection.Table<ShowList>().ToListAsync().Result.Max(i => i.ShowID) + 1, null);
                                di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("TileImage").SetValue(di.show, di.show.ShowID + ".jpg", null);
                                di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("CreatedDate").SetValue(di.show, DateTime.Now, null);
                            }
                            else
                            {
                                // Every other entity-typed property is tied to the show through
                                // its ShowID, using the same empty-table rule as above.
                                if (p.PropertyType.Name != "DownloadPivot")
                                {
                                    di.GetType().GetProperty(p.Name).GetValue(di, null).GetType().GetProperty("ShowID").SetValue(di.GetType().GetProperty(p.Name).GetValue(di, null), Constants.connection.Table<ShowList>().FirstOrDefaultAsync().Result == null ? 1 : di.show.ShowID, null);
                                }
                            }
                        }
                       
                    }
                    // The image is fetched asynchronously, with the target file name passed as
                    // user state; wb_OpenReadCompleted writes the file when the download finishes.
                    wb.OpenReadAsync(new Uri(di.extra.ImageUrl), di.show.ShowID + ".jpg");
                    wb.OpenReadCompleted += new OpenReadCompletedEventHandler(wb_OpenReadCompleted);
                    // Saving happens after all IDs have been assigned above, so the stored rows
                    // reference the new show and category IDs.
                    SaveToDatabase(di);
                    var hiswrite =new History();
                   // A history record is written under the show's ID with an empty second
                   // argument.
                   hiswrite.SaveMovieHistory(di.show.ShowID.ToString(),"");

                }
            }
            catch(Exception ex)
            {  

            }

        }
        /// <summary>
        /// Copies the downloaded stream into the personal folder under the name passed as user
        /// state; File.Create overwrites a file of the same name. Any error, including a failed
        /// download surfacing through e.Result, is swallowed and no file is written.
        /// </summary>
        static void wb_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                if (e.Result != null)
                {
                    string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), e.UserState.ToString());
                    using (var str = e.Result)
                    using (var fileStream = System.IO.File.Create(filepath))
                    {
                        str.CopyTo(fileStream);
                    }
                }
            }
            catch(Exception ex)
            {

            }
        }
    }
}
