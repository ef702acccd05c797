/*
 * Each change to the search field saves the text to AppSettings.SearchText and refills the list
 * with the titles of the ShowList rows that contain it, case aside; an empty field gives an empty
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using OnlineVideos.Data;
using OnlineVideos.Entities;
using OnlineVideos.Library;

namespace OnlineVideos.UI
{
    /// <summary>
    /// Lists the shows whose titles hold the typed text, ignoring case.
    /// </summary>
    [Activity(Label = "Search", Theme = "@style/CustomTheme")]
    public class ShowSearch : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(WorldDance.Resource.Layout.showsearch);
            var searchText = FindViewById<EditText>(WorldDance.Resource.Id.searchtext);
            var searchList = FindViewById<ListView>(WorldDance.Resource.Id.searchlist);
            searchText.TextChanged += (sender, e) =>
            {
                AppSettings.SearchText = searchText.Text;
                var titles = new List<string>();
                if (searchText.Text != string.Empty)
                {
                    // instr finds the text anywhere in the title, so "SAL" matches "Salsa Basics";
                    // the text goes in as a parameter, and .Result waits for the query on this
                    // thread.
                    titles = Constants.connection.QueryAsync<ShowList>("select * from ShowList where instr(lower(Title), lower(?)) > 0", searchText.Text).Result.Select(s => s.Title).ToList();
                }
                searchList.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, titles);
            };
        }
    }
}
