using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using OnlineVideos.Data;
using OnlineVideos.Entities;
using OnlineVideos.Library;
using PicasaMobileInterface;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Wraps items in an RSS 2.0 channel declaring the dc and content prefixes the items use.
        /// </summary>
        static MemoryStream Feed(string items)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes("<rss version=\"2.0\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:content=\"http://purl.org/rss/1.0/modules/content/\"><channel>" + items + "</channel></rss>"));
        }

        [Fact]
        public void HistoryAddsAnIdAndTogglesAKnownOne()
        {
            AppData.InstallDatabase();
            var history = new History();
            // A new id is added; saving a known id again toggles its flag between "1" and "0".
            history.SaveMovieHistory("7", "");
            history.SaveMovieHistory("8", "");
            Assert.True(SaveHistory.checkxml("7"));
            Assert.False(SaveHistory.checkxml("9"));
            history.SaveMovieHistory("7", "");
            // The flag is the text of the History element for id 7.
            Func<string> flag = () => XDocument.Load(SaveHistory.path).Root.Elements("History").Single(h => h.Attribute("id").Value == "7").Value;
            Assert.Equal("0", flag());
            history.SaveMovieHistory("7", "");
            Assert.Equal("1", flag());
        }

        [Fact]
        public void LibraryFeedReadsItemsAndKeepsOneWithAnUnreadableDate()
        {
            var items = OnlineVideos.Library.SyndicationFeed.Load(Feed(
                "<item><title>A</title><pubDate>Mon, 07 Dec 2026 10:00:00 GMT</pubDate><dc:creator>Ann</dc:creator><category>Latin</category><description>d</description></item>" +
                "<item><title>B</title><pubDate>Mon, 07 Dec 2026 10:00:00 PST</pubDate></item><item><title>C</title></item>")).Result;
            Assert.Equal(new[] { "A", "B", "C" }, items.Select(i => i.Title));
            Assert.Equal(DateTime.MinValue, items[1].PublishDate);
            var item = items[0];
            // Compared in UTC, so the check holds in any local time zone.
            Assert.Equal(new DateTime(2026, 12, 7), item.PublishDate.ToUniversalTime().Date);
            Assert.Equal(("A", "Ann", "Latin", "d"), (item.Title, item.Creator, item.Category, item.Content));
        }

        [Fact]
        public void BlogFeedReadsCategoriesKeepsAnUnreadableDateAndGivesNothingForMalformedXml()
        {
            var items = PicasaMobileInterface.SyndicationFeed.Load(Feed(
                "<item><title>A</title><category>Latin</category><category>hide</category><content:encoded>c</content:encoded></item>" +
                "<item><title>B</title><pubDate>Mon, 07 Dec 2026 10:00:00 PST</pubDate></item>")).Result;
            Assert.Equal(new[] { "A", "B" }, items.Select(i => i.Title));
            // Every category of an item is kept, in feed order, "hide" included.
            Assert.Equal(new[] { "Latin", "hide" }, items[0].Category);
            Assert.Equal("c", items[0].Content);
            // Truncated XML gives an empty list rather than an exception.
            Assert.Empty(PicasaMobileInterface.SyndicationFeed.Load(new MemoryStream(Encoding.UTF8.GetBytes("<rss><channel><item>"))).Result);
        }

        [Fact]
        public void ErrorStatusComesBackAsAResponse()
        {
            var request = (HttpWebRequest)WebRequest.Create(AppData.Blog + "/feeds/missing.xml");
            // A 404 comes back as a response carrying that status, where GetResponse would throw a
            // WebException.
            using (HttpWebResponse response = HttpExtensions.GetResponseAsync(request).Result)
            {
                Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            }
        }

        [Fact]
        public void SignInSetsUserAndTokenAndAWrongPasswordClearsIt()
        {
            // Points sign-in at the local test server.
            CONST.AUTH_URL = AppData.Blog;
            new BloggerInterface("dancer@example.com", "salsa2026");
            // The user is the part of the sign-in name before @.
            Assert.Equal("dancer", CONST.USER);
            Assert.Matches("^[0-9a-f]{32}$", CONST.AUTH_BToken);
            new BloggerInterface("dancer@example.com", "wrong");
            // A failed sign-in leaves an empty token, not the one from the earlier success.
            Assert.Equal(string.Empty, CONST.AUTH_BToken);
        }

        [Fact]
        public void LoadDataReadsTheVisibleEntries()
        {
            AppData.InstallDatabase();
            var list = DownLoadFromBlog.LoadData(AppData.Blog + "/feeds/shows.xml");
            // Ids follow feed order.
            Assert.Equal(new[] { 1, 2, 3 }, list.Select(d => d.extra.Id));
            Assert.Equal(new[] { "Salsa Basics", "Bachata Turns", "Viennese Waltz" }, list.Select(d => d.extra.Title));
            Assert.Equal("Salsa steps for beginners", list[0].extra.TileDesc);
            Assert.Equal(AppData.Blog + "/images/waltz.jpg", list[2].downLoad.Downloaduri.ToString());
            Assert.Equal("Ballroom", list[2].category.CategoryName);
        }

        [Fact]
        public void DownLoadClickStoresTheSelectedShows()
        {
            AppData.InstallDatabase();
            var list = DownLoadFromBlog.LoadData(AppData.Blog + "/feeds/shows.xml");
            // Every show is selected, so all three are stored.
            Constants.SaveSelectedUrls = list.Select(d => d.extra.ImageUrl).ToList();
            DownLoadFromBlog.DownLoadClick(list);

            var db = Constants.connection;
            var shows = db.Table<ShowList>().ToListAsync().Result;
            Assert.Equal(new[] { 1, 2, 3 }, shows.Select(s => s.ShowID));
            // Each tile image is named after its ShowID, e.g. show 2 gives "2.jpg".
            Assert.Equal(new[] { "1.jpg", "2.jpg", "3.jpg" }, shows.Select(s => s.TileImage));
            // The second Latin show reuses the stored category and stores no row of its own.
            var categories = db.Table<ShowCategories>().ToListAsync().Result;
            Assert.Equal(new[] { "1 Latin", "2 Ballroom" }, categories.Select(c => c.CategoryID + " " + c.CategoryName));
            var links = db.Table<CategoriesByShowID>().ToListAsync().Result;
            // Pairs read show:category, so shows 1 and 2 share category 1 and show 3 is in
            // category 2.
            Assert.Equal(new[] { "1:1", "2:1", "3:2" }, links.Select(l => l.ShowID + ":" + l.CatageoryID));
            // Storing a show also records its id in the history file.
            Assert.All(new[] { "1", "2", "3" }, id => Assert.True(SaveHistory.checkxml(id)));
            string folder = Path.GetDirectoryName(Constants.DatabasePath);
            // Images arrive in the background; this polls up to 50 times 100 ms, about 5 s, before
            // the final check.
            for (int i = 0; i < 50 && !new[] { "1", "2", "3" }.All(id => File.Exists(Path.Combine(folder, id + ".jpg"))); i++)
            {
                Thread.Sleep(100);
            }
            Assert.All(new[] { "1", "2", "3" }, id => Assert.True(File.Exists(Path.Combine(folder, id + ".jpg"))));
        }
    }
}
