// The host's part of the Android stand-in: starts World Dance's MainLauncher activity, prints the
// screen after every step and each notification as it is posted, and reads typed taps:
// "menu NAME", "tab N", "type TEXT", "notification", "quit".
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Launch
{
    static class Program
    {
        /// <summary>
        /// The app's assembly, set once in Main; Id and Print read resource ids from its nested
        /// WorldDance.Resource+Id class.
        /// </summary>
        static Assembly app;

        static void Main()
        {
            // Android gives each app a data folder of its own; its personal folder is Documents in it.
            string data = Environment.GetEnvironmentVariable("WORLDDANCE_DATA") ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".worlddance");
            // On Unix .NET takes the user's folders from HOME, so it is set before Launch to put
            // the app's database and settings under the data folder.
            Environment.SetEnvironmentVariable("HOME", data);
            Console.WriteLine("app data: " + data);
            Host.Changed += change => Console.WriteLine("[" + change + "]");
            NotificationManager.Posted += n => Console.WriteLine("[notification] " + n.ContentTitle + ": " + n.ContentText);

            app = Assembly.Load("WorldDance");
            // The first type whose Activity attribute has MainLauncher set is started; with none,
            // First throws before the loop.
            Host.Launch(app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>() != null && t.GetCustomAttribute<ActivityAttribute>().MainLauncher));
            Print();
            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                try
                {
                    // The line splits at its first space: "type salsa night" gives command "type"
                    // and argument "salsa night", while "notification" gets an empty argument.
                    Tap(line.Split(new[] { ' ' }, 2)[0], line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1) : string.Empty);
                    // A tap only queues starts and finishes; Run carries them out before the
                    // screen prints, and any exception is printed with "!" without ending the
                    // loop.
                    Host.Run();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + ex.Message);
                }
                Print();
            }
        }

        static int Id(string name)
        {
            // Reads the named static field, the same id the app's code gets from
            // WorldDance.Resource.Id.
            return (int)app.GetType("WorldDance.Resource+Id").GetField(name).GetValue(null);
        }

        static void Tap(string command, string argument)
        {
            Activity activity = Host.Current;
            switch (command)
            {
                case "menu":
                    IMenu menu = activity.OptionsMenu;
                    // Picks the current menu's item with that id; a name not on the menu throws,
                    // and Main prints it.
                    activity.OnOptionsItemSelected(Enumerable.Range(0, menu.Size()).Select(menu.GetItem).First(i => i.ItemId == Id(argument)));
                    break;
                case "tab":
                    ((TabActivity)activity).TabHost.CurrentTab = int.Parse(argument);
                    break;
                case "type":
                    // The text goes to the first EditText found in the content view, depth first.
                    Find<EditText>(activity.ContentView).Text = argument;
                    break;
                case "notification":
                    // Acts as a tap on the last posted notification; with none posted yet this
                    // throws.
                    NotificationManager.Last.ContentIntent.Send();
                    break;
                default:
                    Console.WriteLine("taps: menu NAME, tab N, type TEXT, notification, quit");
                    break;
            }
        }

        static T Find<T>(View view) where T : View
        {
            var group = view as ViewGroup;
            // Depth first, in child order: the view itself if it is a T, otherwise the first match
            // among its children, or null.
            return view as T ?? (group == null ? null : Enumerable.Range(0, group.ChildCount).Select(i => Find<T>(group.GetChildAt(i))).FirstOrDefault(v => v != null));
        }

        static void Print()
        {
            Activity activity = Host.Current;
            Console.WriteLine("== " + (activity == null ? "(no activity)" : activity.GetType().Name));
            if (activity == null)
            {
                return;
            }
            if (activity.ContentView != null)
            {
                Print(activity.ContentView);
            }
            IMenu menu = activity.OptionsMenu;
            var names = app.GetType("WorldDance.Resource+Id").GetFields();
            // Each item appears as its Resource.Id field name with its title, as "about (About)";
            // these names are the ones the menu tap takes.
            Console.WriteLine("menu: " + string.Join(", ", Enumerable.Range(0, menu.Size()).Select(menu.GetItem)
                .Select(i => names.First(f => (int)f.GetValue(null) == i.ItemId).Name + " (" + i.Title + ")")));
        }

        static void Print(View view)
        {
            // A TabHost prints its tab strip and then only the current tab's content, returning so
            // hidden tabs are skipped.
            var host = view as TabHost;
            if (host != null)
            {
                for (int i = 0; i < host.TabWidget.ChildCount; i++)
                {
                    View tab = host.TabWidget.GetChildAt(i);
                    var title = (TextView)tab.FindViewById(Android.Resource.Id.Title);
                    // A selected first tab titled "Shows" in white on black prints "tab* 0 Shows
                    // (text #FFFFFFFF on #FF000000)", colors as eight hex digits ARGB.
                    Console.WriteLine((i == host.CurrentTab ? "tab* " : "tab  ") + i + " " + title.Text
                        + " (text #" + title.CurrentTextColor.ToString("X8") + " on #" + tab.BackgroundColor.ToArgb().ToString("X8") + ")");
                }
                if (host.CurrentView != null)
                {
                    Print(host.CurrentView);
                }
                return;
            }
            var list = view as ListView;
            // Lists print one line per adapter item; the EditText case comes before TextView since
            // an EditText is a TextView too.
            if (list != null && list.Adapter != null)
            {
                for (int i = 0; i < list.Adapter.Count; i++)
                {
                    Console.WriteLine("  - " + list.Adapter.GetItem(i));
                }
            }
            else if (view is EditText)
            {
                Console.WriteLine("field: " + ((EditText)view).Text);
            }
            else if (view is TextView)
            {
                Console.WriteLine("text: " + ((TextView)view).Text);
            }
            var group = view as ViewGroup;
            // Every view but a TabHost then prints its children in order.
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                Print(group.GetChildAt(i));
            }
        }
    }
}
