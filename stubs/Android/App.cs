// Stand-in for Android.App: activities and their lifecycle, notifications and pending intents.
// Host is the stand-in's own side of it: what Android's system does when it starts an app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        /// <summary>
        /// What the screen shows: the view that SetContentView inflated, and the options menu.
        /// </summary>
        public View ContentView { get; private set; }
        public IMenu OptionsMenu { get; internal set; }
        public bool IsFinishing { get; internal set; }

        public MenuInflater MenuInflater { get { return new MenuInflater(); } }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public void SetContentView(int layoutResID)
        {
            ContentView = LayoutInflater.Inflate(this, layoutResID);
        }

        public View FindViewById(int id)
        {
            return ContentView == null ? null : ContentView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public void Finish()
        {
            Host.Finish(this);
        }
    }

    public class TabActivity : Activity
    {
        public TabHost TabHost { get { return FindViewById<TabHost>(Android.Resource.Id.Tabhost); } }
    }

    /// <summary>
    /// The system's part: starts the app, keeps its activities and runs each start and finish
    /// after the callback that asked for it returns, on the thread that calls Run.
    /// </summary>
    public static class Host
    {
        static readonly object sync = new object();
        static readonly Queue<Action> pending = new Queue<Action>();
        static readonly List<Activity> activities = new List<Activity>();

        /// <summary>
        /// Raised with "start NAME" and "finish NAME" as activities come and go.
        /// </summary>
        public static event Action<string> Changed;

        public static Activity Current
        {
            get { lock (sync) { return activities.LastOrDefault(); } }
        }

        /// <summary>
        /// Starts the app of this activity as a new process would, and runs it until it waits.
        /// </summary>
        public static void Launch(Type activity)
        {
            Resources.AppResource = activity.Assembly.GetTypes().First(t => t.Name == "Resource" && !t.IsNested);
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            lock (sync)
            {
                activities.Clear();
            }
            Application.Context.StartActivity(activity);
            Run();
        }

        /// <summary>
        /// Runs the starts and finishes that are due, in order, until none is left.
        /// </summary>
        public static void Run()
        {
            while (true)
            {
                Action next;
                lock (sync)
                {
                    if (pending.Count == 0)
                    {
                        return;
                    }
                    next = pending.Dequeue();
                }
                next();
            }
        }

        static void Post(Action action)
        {
            lock (sync)
            {
                pending.Enqueue(action);
            }
        }

        internal static void Start(Intent intent)
        {
            Post(() =>
            {
                Activity previous = Current;
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                lock (sync)
                {
                    activities.Add(activity);
                }
                Tell("start " + activity.GetType().Name);
                activity.OnCreate(null);
                activity.OnStart();
                activity.OptionsMenu = new Menu();
                activity.OnCreateOptionsMenu(activity.OptionsMenu);
                // An activity marked NoHistory is not returned to.
                if (previous != null && !previous.IsFinishing && previous.GetType().GetCustomAttribute<ActivityAttribute>().NoHistory)
                {
                    previous.Finish();
                }
            });
        }

        static void Tell(string change)
        {
            if (Changed != null)
            {
                Changed(change);
            }
        }

        internal static void Finish(Activity activity)
        {
            activity.IsFinishing = true;
            Tell("finish " + activity.GetType().Name);
            lock (sync)
            {
                activities.Remove(activity);
            }
            Post(() =>
            {
                activity.OnStop();
                activity.OnDestroy();
            });
        }
    }

    public class NotificationManager
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        /// <summary>
        /// Raised for each notification as it is posted, on the thread that posts it.
        /// </summary>
        public static event Action<Notification> Posted;

        /// <summary>
        /// The notification last posted, or null.
        /// </summary>
        public static Notification Last { get; private set; }

        public void Notify(int id, Notification notification)
        {
            Last = notification;
            if (Posted != null)
            {
                Posted(notification);
            }
        }
    }

    public class Notification
    {
        public string ContentTitle { get; private set; }
        public string ContentText { get; private set; }
        public int SmallIcon { get; private set; }
        public PendingIntent ContentIntent { get; private set; }
        public Style NotificationStyle { get; private set; }
        public long When { get; private set; }
        public bool AutoCancel { get; private set; }
        public Android.Net.Uri Sound { get; private set; }

        public class Style
        {
        }

        public class BigTextStyle : Style
        {
        }

        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetContentTitle(string title) { notification.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { notification.ContentText = text; return this; }
            public Builder SetStyle(Style style) { notification.NotificationStyle = style; return this; }
            public Builder SetWhen(long when) { notification.When = when; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetSound(Android.Net.Uri sound) { notification.Sound = sound; return this; }

            /// <summary>
            /// Its small icon must be one of the app's drawables, as Android requires.
            /// </summary>
            public Notification Build()
            {
                Resources.File("drawable", "Drawable", notification.SmallIcon);
                return notification;
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000
    }

    public class PendingIntent
    {
        readonly Intent intent;

        PendingIntent(Intent intent)
        {
            this.intent = intent;
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent);
        }

        /// <summary>
        /// Starts its activity, as a tap on its notification does.
        /// </summary>
        public void Send()
        {
            Host.Start(intent);
        }
    }
}
