using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Widget;
using OnlineVideos;
using OnlineVideos.Data;
using OnlineVideos.Entities;
using OnlineVideos.Library;
using OnlineVideos.UI;
using WorldDance;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The app as the launcher starts it, on the Android stand-in.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// The tests expect the splash screen to have gone on to MainActivity by the time this
        /// returns.
        /// </summary>
        static Activity Launch()
        {
            Host.Launch(typeof(SplashActivity));
            Constants.Timer.Stop();
            return Host.Current;
        }

        /// <summary>
        /// Throws if the list has no adapter yet; every item is cast to string.
        /// </summary>
        static string[] Rows(ListView list)
        {
            return Enumerable.Range(0, list.Adapter.Count).Select(i => (string)list.Adapter.GetItem(i)).ToArray();
        }

        [Fact]
        public void FirstLaunchInstallsOnceAndOpensTheMainScreen()
        {
            AppData.ClearPersonalFolder();
            // A history file left from before, which the first launch must remove.
            File.WriteAllText(SaveHistory.path, "<Historys><History id=\"1\" /></Historys>");
            Assert.IsType<MainActivity>(Launch());
            // The install records its tables in this order.
            Assert.Equal(new[] { "ShowList", "ShowCategories", "CategoriesByShowID" }, Constants.connection.Table<ShareTables>().OrderBy(t => t.TableOrder).ToListAsync().Result.Select(t => t.TableName));
            string folder = Path.GetDirectoryName(Constants.DatabasePath);
            Assert.Contains("<Help>", File.ReadAllText(Path.Combine(folder, "Help.xml")));
            Assert.Contains("<HelpMenu>", File.ReadAllText(Path.Combine(folder, "HelpMenu.xml")));
            Assert.False(File.Exists(SaveHistory.path));
            Assert.Equal("http://127.0.0.1:5080/feeds/shows.xml", AppSettings.ShowsBlogUrl);
            Assert.Equal("YOUR_INSIGHTS_API_KEY", Xamarin.Insights.ApiKey);
            Assert.NotNull(OnlineVideos.Control.GAService.GetGASInstance().Context);

            // A row added after the first launch must survive the second, so the install runs only
            // once.
            Constants.connection.InsertAsync(new ShowList { ShowID = 9, Title = "Kept" }).Wait();
            Assert.IsType<MainActivity>(Launch());
            Assert.Equal("Kept", Constants.connection.Table<ShowList>().FirstAsync().Result.Title);
        }

        [Fact]
        public void BackgroundDownloadCountsTheNewShows()
        {
            AppData.InstallDatabase();
            // An address with no feed behind it: the download must then store nothing and count
            // zero.
            AppSettings.ShowsBlogUrl = "http://127.0.0.1:9/feeds/shows.xml";
            ShowDownloader.StartBackgroundDownload();
            Assert.Equal(0, Constants.MovieCount);
            Assert.Equal(0, Constants.connection.Table<ShowList>().CountAsync().Result);

            AppSettings.ShowsBlogUrl = AppData.Blog + "/feeds/shows.xml";
            ShowDownloader.StartBackgroundDownload();
            // The feed holds three shows, all new, and the finished download sets StopTimer.
            Assert.Equal(3, Constants.MovieCount);
            Assert.Equal("True", AppSettings.StopTimer);
            Assert.Equal(3, Constants.connection.Table<ShowList>().CountAsync().Result);
            // Downloading the same feed again finds no new shows and adds no rows.
            ShowDownloader.StartBackgroundDownload();
            Assert.Equal(0, Constants.MovieCount);
            Assert.Equal(3, Constants.connection.Table<ShowList>().CountAsync().Result);
        }

        static MainActivity LaunchWithShows()
        {
            AppData.InstallDatabase();
            AppSettings.ShowsBlogUrl = AppData.Blog + "/feeds/shows.xml";
            ShowDownloader.StartBackgroundDownload();
            AppSettings.DataBaseFlag = true;
            // Left-over search text, which opening the main screen must clear.
            AppSettings.SearchText = "left over";
            return (MainActivity)Launch();
        }

        [Fact]
        public void MainScreenHasATabPerCategoryAndRestylesOnTabChange()
        {
            MainActivity main = LaunchWithShows();
            Assert.Equal(string.Empty, AppSettings.SearchText);
            TabHost tabs = main.TabHost;
            Func<int, TextView> title = i => (TextView)tabs.TabWidget.GetChildAt(i).FindViewById(Android.Resource.Id.Title);
            Assert.Equal(new[] { "Latin", "Ballroom" }, Enumerable.Range(0, tabs.TabWidget.ChildCount).Select(i => title(i).Text));
            // The first tab is current after launch, so its list shows the Latin shows.
            Assert.Equal(new[] { "Salsa Basics", "Bachata Turns" }, Rows((ListView)tabs.CurrentView));

            // Switching tabs restyles both: selected colours on the new tab, normal ones on the
            // old.
            tabs.CurrentTab = 1;
            Assert.Equal(new[] { "Viennese Waltz" }, Rows((ListView)tabs.CurrentView));
            // Expected colours come from string resources, parsed as "#RRGGBB" or "#AARRGGBB".
            Func<int, int> colour = id => Color.ParseColor(main.GetString(id)).ToArgb();
            Assert.Equal(colour(WorldDance.Resource.String.Nunitobold), title(1).CurrentTextColor);
            Assert.Equal(colour(WorldDance.Resource.String.SelectedTab), tabs.TabWidget.GetChildAt(1).BackgroundColor.ToArgb());
            Assert.Equal(colour(WorldDance.Resource.String.Nunitomedium), title(0).CurrentTextColor);
            Assert.Equal(colour(WorldDance.Resource.String.TabColor), tabs.TabWidget.GetChildAt(0).BackgroundColor.ToArgb());
        }

        [Fact]
        public void SearchItemOpensTheSearchThatListsMatchingTitles()
        {
            MainActivity main = LaunchWithShows();
            // The search item is first in the options menu; the search starts only at the next
            // Host.Run, and the main screen keeps its tabs meanwhile.
            Assert.True(main.OnOptionsItemSelected(main.OptionsMenu.GetItem(0)));
            Assert.Equal(2, main.TabHost.TabWidget.ChildCount);
            Host.Run();
            var search = Assert.IsType<ShowSearch>(Host.Current);
            var text = search.FindViewById<EditText>(WorldDance.Resource.Id.searchtext);
            var list = search.FindViewById<ListView>(WorldDance.Resource.Id.searchlist);
            // Upper-case text finds the mixed-case title because the search ignores case.
            text.Text = "WALTZ";
            Assert.Equal(new[] { "Viennese Waltz" }, Rows(list));
            Assert.Equal("WALTZ", AppSettings.SearchText);
            text.Text = string.Empty;
            Assert.Empty(Rows(list));

            // Text typed in the search must still be cleared once the main screen finishes.
            text.Text = "a";
            main.Finish();
            Host.Run();
            Assert.Equal(string.Empty, AppSettings.SearchText);
        }
    }
}
