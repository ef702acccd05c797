/*
 * Runs an Android video app through two activities. SplashActivity is the launcher: on first run
 * it opens the embedded database and help XML streams into Constants and hands them to DataHelper,
 * then starts MainActivity and finishes. MainActivity builds one tab per ShowCategories row, fills
 * each tab through CreateTabContent with that category's show titles, and restyles every tab
 * whenever the current tab changes. Before finishing, the splash arms a 30-second timer kept in
 * the static Constants class. Its tick runs ShowDownloader on a BackgroundWorker, which arms a
 * second 30-second timer that posts a notification when Constants.MovieCount is positive.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Common.Library;
using System.ComponentModel;
using OnlineVideos.Library;
using OnlineVideos.Data;
using OnlineVideos.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Media;
using System.Reflection;
using OnlineVideos;
using OnlineVideos.Control;
using OnlineVideos.UI;
using Xamarin;
using System.Timers;


namespace WorldDance
{
    /// <summary>
    /// Tab host whose tabs come from the ShowCategories table; it implements ITabContentFactory so
    /// that each tab's view is built by CreateTabContent from the tab's tag.
    /// </summary>
    [Activity(Label = "World Dance", Icon = "@drawable/Icon", Theme = "@style/CustomTheme")]
    public class MainActivity : TabActivity, TabHost.ITabContentFactory
    {
        private Timer timer = new Timer();
        int tabid;
        string SelectedMenuItem = string.Empty;
        IMenu ItemMenus;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.maintablayoutph);
            // Result waits synchronously for the category query. Each CategoryID becomes the tab
            // tag, which CreateTabContent parses back to an int, and each CategoryName becomes the
            // label.
            foreach (var category in Constants.connection.Table<ShowCategories>().ToListAsync().Result)
            {
                TabHost.AddTab(TabHost.NewTabSpec(category.CategoryID.ToString()).SetIndicator(category.CategoryName).SetContent(this));
            }
            // The handler is attached only after all tabs exist; the first styling comes from
            // OnCreateOptionsMenu calling changeTextColor(0).
            TabHost.TabChanged += LayoutTabHost_TabChanged;
        }

        /// <summary>
        /// Lists the titles of the shows of the category whose id is the tab's tag.
        /// </summary>
        public View CreateTabContent(string tag)
        {
            // Joins ShowList to CategoriesByShowID on ShowID and keeps rows whose CatageoryID
            // equals the parsed tag, so tag "3" yields every show linked to category 3. The ?
            // placeholder binds the int, and a non-integer tag makes int.Parse throw.
            var shows = Constants.connection.QueryAsync<ShowList>("select ShowList.* from ShowList join CategoriesByShowID on CategoriesByShowID.ShowID = ShowList.ShowID where CategoriesByShowID.CatageoryID = ?", int.Parse(tag)).Result;
            var list = new ListView(this);
            // One text row per title, in the order the query returns the shows.
            list.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, shows.ConvertAll(s => s.Title));
            return list;
        }

        /// <summary>
        /// Divides by screen density and truncates toward zero: at density 2.0, 1080 px gives 540
        /// dp, below the 600 threshold in OnOptionsItemSelected.
        /// </summary>
        int ConvertPixelsToDp(float pixelValue)
        {
            var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }
        private void LayoutTabHost_TabChanged(object sender, TabHost.TabChangeEventArgs e)
        {
            // Uses the TabHost's positional CurrentTab rather than the event's tab id, since
            // changeTextColor works by child index.
            int index = TabHost.CurrentTab;
            changeTextColor(index);
        }
        /// <summary>
        /// Starts ShowSearch for the search item and returns true to mark it consumed; other items
        /// go to the base. Any exception in the body is caught and the base result is returned.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            
            try
            {
                var metrics = Resources.DisplayMetrics;
                // Screens narrower than 600 dp are treated as phones and get the phone tab layout,
                // unless the tabs are already set up in it.
                if (ConvertPixelsToDp(metrics.WidthPixels) < 600 && TabHost.TabWidget.ChildCount == 0)
                {
                    SetContentView(Resource.Layout.maintablayoutph);
                }
                var id = item.ItemId;
               
                if(id == Resource.Id.desource_menu_search)
                 {
                    Intent showSearch =new Intent(this,typeof(ShowSearch));
                    StartActivity(showSearch);
                    return true;
                }
                

                
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {

            }
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Stores the menu in ItemMenus, sets the first item's icon and applies the initial tab
        /// styling.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            try
            {
                ItemMenus = menu;

                MenuInflater inflater = this.MenuInflater;

                // The menu is inflated first, so that GetItem(0) finds the search item. Any
                // exception is swallowed and the base result is still returned.
                inflater.Inflate(Resource.Menu.menu, menu);

                menu.GetItem(0).SetIcon(Resource.Drawable.Desource_search_noback);
               
                // Tab 0 is styled as selected here; later changes are restyled by
                // LayoutTabHost_TabChanged.
                changeTextColor(0);
            }
            catch(Exception ex)
            {

            }

            return base.OnCreateOptionsMenu(menu);

         
        }
    
        
        /// <summary>
        /// Gives the tab at index the selected text colour and SelectedTab background, and every
        /// other tab the normal colour and TabColor background, all with one font, text size 20 and
        /// bottom padding 6. An index outside 0..ChildCount-1 leaves all tabs unselected. Any
        /// exception, such as an unparsable colour string, is swallowed and leaves the tabs partly
        /// styled.
        /// </summary>
        void changeTextColor(int index)
        {
            try
            {
                for (int i = 0; i < TabHost.TabWidget.ChildCount; i++)
                {
                    
                    // As the variables use them, Food holds the font asset path, Nunitomedium and
                    // Nunitobold the normal and selected text colours, TabColor and SelectedTab
                    // the background colours.
                    string fontPath = GetString(Resource.String.Food);
                    string textColor = GetString(Resource.String.Nunitomedium);
                    string selectedTextColor = GetString(Resource.String.Nunitobold);
                    var tabcolor = GetString(Resource.String.TabColor);
                    var selectedTab = GetString(Resource.String.SelectedTab);

                    Typeface tf = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, fontPath);
                    if (index != i)
                    {
                        TextView tv = (TextView)TabHost.TabWidget.GetChildAt(i).FindViewById(Android.Resource.Id.Title);
                        tv.SetPadding(0,0,0,6);
                        tv.TextSize = 20;

                      
                        // Both branches use the same typeface and Normal style, so only colour
                        // marks the selected tab.
                        tv.SetTypeface(tf, TypefaceStyle.Normal);
                        tv.SetTextColor(Color.ParseColor(textColor));
       
                    }
                    else
                    {
                        TextView tv = (TextView)TabHost.TabWidget.GetChildAt(index).FindViewById(Android.Resource.Id.Title);

                        tv.SetPadding(0, 0, 0, 6);
                        tv.TextSize = 20;
                    
                        tv.SetTypeface(tf, TypefaceStyle.Normal);
                        tv.SetTextColor(Color.ParseColor(selectedTextColor));
                    }
                    // Runs in full on every outer pass, so with 4 tabs the backgrounds are set 16
                    // times, each pass with the same result.
                    for (var ib = 0; ib < TabHost.TabWidget.ChildCount; ib++)
                    {
                        if (index != ib)
                        {
                            TabHost.TabWidget.GetChildAt(ib).SetBackgroundColor(Color.ParseColor(tabcolor));
                        }
                        else
                        {
                            TabHost.TabWidget.GetChildAt(index).SetBackgroundColor(Color.ParseColor(selectedTab));

                        }
                    }
                    
                }
            }
            catch(Exception ex)
            {

            }
        }
      
        /// <summary>
        /// Clearing the shared SearchText on start and stop means each return to this activity
        /// begins with an empty search text.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            AppSettings.SearchText = "";
        }

        protected override void OnStop()
        {
            base.OnStop();

            AppSettings.SearchText = "";
         
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();

           
           
        }

        /// <summary>
        /// Starts ShowSearch the same way the search menu item does; its signature fits a click
        /// event handler.
        /// </summary>
        private void ShowSearchClicked(object sender, EventArgs e)
        {
            Intent showSearch = new Intent(this, typeof(ShowSearch));
            this.StartActivity(showSearch);
        }

    }

   
    /// <summary>
    /// NoHistory keeps the splash off the back stack once MainActivity opens.
    /// </summary>
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        private System.Timers.Timer timer = new System.Timers.Timer();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            AppSettings.AppName = "World Dance";

            GAService gaService = OnlineVideos.Control.GAService.GetGASInstance();
            gaService.Initialize(this);

            Insights.Initialize("YOUR_INSIGHTS_API_KEY", this.ApplicationContext);
            Insights.Identify("X-Xamarin-Identify-Guest", null);
                new OnlineVideos.AppInitialize().CheckElementSection();

               // DataBaseFlag is set only after every first-run step succeeds, so if one throws
               // the flag stays false and the setup is attempted again.
               if (AppSettings.DataBaseFlag == false)
                       {
                           SaveFilesStream();
                           var datahelper = new DataHelper();
                           datahelper.MoveReferenceDatabase();
                           datahelper.CopyXml();
                       datahelper.Deletexml();

                           AppSettings.DataBaseFlag = true;
                       }
                       // MainActivity starts before the timer is armed; the timer lives in static
                       // Constants, so it keeps running after Finish.
                       StartActivity(typeof(MainActivity));
                       StartDownloadingShows();

                       Finish();
           

           
        }
        
        /// <summary>
        /// The timer repeats every 30 000 ms, but timer_Elapsed stops it on the first tick, making
        /// it a one-shot 30-second delay.
        /// </summary>
        void StartDownloadingShows()
        {
            Constants.Timer = new Timer();
            Constants.Timer.Interval = 30000;
            Constants.Timer.Elapsed += timer_Elapsed;
            Constants.Timer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread. Stopping first keeps a further tick from starting another
        /// worker; exceptions while starting the worker are dropped.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                Constants.Timer.Stop();
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += StartBackgroundDownload;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Runs on the worker thread and creates Constants.Timernew afresh each time, after the
        /// download call has returned.
        /// </summary>
        private void StartBackgroundDownload(object sender, DoWorkEventArgs e)
        {
            ShowDownloader.StartBackgroundDownload();
            Constants.Timernew = new Timer();
            Constants.Timernew.Interval = 30000;
            Constants.Timernew.Elapsed += CheckMovieUpdate;
            Constants.Timernew.Start();
        }
        /// <summary>
        /// Runs on a timer thread, 30 seconds after the download: it posts a notification when
        /// MovieCount is above zero, and stops the timer either way.
        /// </summary>
        private void CheckMovieUpdate(object sender, ElapsedEventArgs e)
        {
            if (Constants.MovieCount > 0)
            {
               
                // Tapping the notification reopens the app through SplashActivity with ClearTop;
                // request code 0 with UpdateCurrent reuses one PendingIntent.
                Intent intent = new Intent(this,typeof(SplashActivity));
                intent.SetFlags(ActivityFlags.ClearTop);

                NotificationManager notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
                
                var bigTextStyle = new Notification.BigTextStyle();
                var pendingIntent =PendingIntent.GetActivity(this.ApplicationContext,0, intent,PendingIntentFlags.UpdateCurrent);

                // With MovieCount 5 the text reads "5 new shows updated"; the default notification
                // sound plays and the notification clears when tapped.
                var notification = new Notification.Builder(this)
                .SetContentIntent(pendingIntent)
                .SetSmallIcon(Resource.Drawable.Icon_new)
                
                .SetContentTitle("World Dance")
                .SetContentText(Constants.MovieCount + " new shows updated")
                .SetStyle(bigTextStyle)
                .SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis())
                .SetAutoCancel(true)
                .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .Build();
                
                // The fixed id 0 makes a later notification replace this one; MovieCount is reset
                // so the next check starts from zero.
                notificationManager.Notify(0, notification);
                Constants.MovieCount = 0;
                Constants.Timernew.Stop();
            }
            else
            {
                // The download is over before this timer starts, so a count of zero stays zero.
                Constants.Timernew.Stop();
            }
        }
        /// <summary>
        /// StopTimer is compared as a string, so only the exact text "True" matches, and resetting
        /// it to "False" consumes the request once.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
            if (AppSettings.StopTimer == "True")
            {
                Constants.Timer.Stop();
                AppSettings.StopTimer = "False";
            }

            
        }
       
        /// <summary>
        /// Opens the manifest resource streams for the database and both help files into Constants;
        /// GetManifestResourceStream returns null for a name that does not match, and that null is
        /// stored as is.
        /// </summary>
        static void SaveFilesStream()
        {
            Constants.DataBaseStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("WorldDance.OnlineMoviesDb.sqlite");
            Constants.HelpMenuStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("WorldDance.Assets.HelpMenu.xml");
            Constants.HelpStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("WorldDance.Assets.Help.xml");
           

        }
        protected override void OnStart()
        {
            base.OnStart();
          
        }

        protected override void OnStop()
        {
            base.OnStop();

        }

        /// <summary>
        /// Sends the time to Insights under the event "Total time" and key "Time taken"; with no
        /// await it completes synchronously and always returns true.
        /// </summary>
        async Task<bool> StoreReactionTime(int time)
        {
            var programEvent = "Total time";
            var newData = new Dictionary<string, string>();
            newData.Add("Time taken", time.ToString());
            Insights.Track(programEvent, newData);
            return true;
        }
    }
}
