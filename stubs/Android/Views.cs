// Stand-in for Android's views, menus and the widgets the app uses. Layouts and menus are read
// from the app's Resources folder; each element with an android:id becomes a view of its kind.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;

namespace Android.Views
{
    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
        IMenuItem SetIcon(int iconRes);
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem GetItem(int index);
        int Size();
    }

    class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }
        public int Icon { get; private set; }

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = iconRes;
            return this;
        }
    }

    class Menu : IMenu
    {
        readonly List<IMenuItem> items = new List<IMenuItem>();

        /// <summary>
        /// groupId and order are ignored; items stay in the order added, where Android sorts them
        /// by order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem { ItemId = itemId, Title = title };
            items.Add(item);
            return item;
        }

        /// <summary>
        /// Throws on an index the menu does not hold, as Android does.
        /// </summary>
        public IMenuItem GetItem(int index)
        {
            return items[index];
        }

        public int Size()
        {
            return items.Count;
        }
    }

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (XElement item in XDocument.Load(Resources.File("menu", "Menu", menuRes)).Root.Elements("item"))
            {
                // Only id and title are read; icons and other item attributes are ignored here,
                // unlike Android.
                menu.Add(0, Resources.Id((string)item.Attribute(LayoutInflater.Android + "id")), 0, (string)item.Attribute(LayoutInflater.Android + "title"));
            }
        }
    }

    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }
        /// <summary>
        /// An unset id is 0 here, where Android uses -1, so FindViewById(0) finds views that never
        /// got an id.
        /// </summary>
        public int Id { get; set; }
        public Color BackgroundColor { get; private set; }

        public void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }

        /// <summary>
        /// Padding is dropped here; Android keeps it and lays the view out with it.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount { get { return children.Count; } }

        public View GetChildAt(int index)
        {
            return children[index];
        }

        public void AddView(View child)
        {
            children.Add(child);
        }

        public override View FindViewById(int id)
        {
            return base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
        }
    }

    static class LayoutInflater
    {
        internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        internal static View Inflate(Context context, int layoutResID)
        {
            return Inflate(context, XDocument.Load(Resources.File("layout", "Layout", layoutResID)).Root);
        }

        static View Inflate(Context context, XElement element)
        {
            // A tag with no widget class here becomes a plain ViewGroup, where Android fails to
            // inflate an unknown class.
            Type type = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName) ?? typeof(ViewGroup);
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)element.Attribute(Android + "id");
            if (id != null)
            {
                view.Id = Resources.Id(id);
            }
            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).AddView(Inflate(context, child));
            }
            return view;
        }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text)
        {
            Text = text;
        }

        public IEnumerable<char> Text { get; private set; }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        string text = string.Empty;

        public TextView(Context context) : base(context)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? string.Empty;
                if (TextChanged != null)
                {
                    TextChanged(this, new TextChangedEventArgs(text));
                }
            }
        }

        public float TextSize { get; set; }
        public int CurrentTextColor { get; private set; }
        public Typeface Typeface { get; private set; }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color.ToArgb();
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class TabWidget : ViewGroup
    {
        public TabWidget(Context context) : base(context)
        {
        }
    }

    public interface IListAdapter
    {
        int Count { get; }
        object GetItem(int position);
    }

    public class ArrayAdapter<T> : IListAdapter
    {
        readonly IList<T> objects;

        /// <summary>
        /// The context and layout id are ignored; only the list is kept.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.objects = objects;
        }

        public int Count { get { return objects.Count; } }

        public object GetItem(int position)
        {
            return objects[position];
        }
    }

    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context)
        {
        }

        public IListAdapter Adapter { get; set; }
    }

    public class TabHost : FrameLayout
    {
        readonly List<TabSpec> specs = new List<TabSpec>();
        int currentTab = -1;

        public TabHost(Context context) : base(context)
        {
        }

        public event EventHandler<TabChangeEventArgs> TabChanged;

        public TabWidget TabWidget { get { return (TabWidget)FindViewById(Android.Resource.Id.Tabs); } }

        /// <summary>
        /// The content of the current tab, made by its factory when the tab is first shown.
        /// </summary>
        public View CurrentView { get; private set; }

        public int CurrentTab
        {
            get { return currentTab; }
            set
            {
                if (value < 0 || value >= specs.Count || value == currentTab)
                {
                    return;
                }
                currentTab = value;
                TabSpec spec = specs[value];
                if (spec.View == null)
                {
                    spec.View = spec.Factory.CreateTabContent(spec.Tag);
                }
                CurrentView = spec.View;
                if (TabChanged != null)
                {
                    TabChanged(this, new TabChangeEventArgs(spec.Tag));
                }
            }
        }

        public TabSpec NewTabSpec(string tag)
        {
            return new TabSpec(tag);
        }

        /// <summary>
        /// Adds the tab's indicator, a view holding its label under Android.Resource.Id.Title;
        /// the first tab added becomes the current one.
        /// </summary>
        public void AddTab(TabSpec tabSpec)
        {
            var indicator = new ViewGroup(Context);
            indicator.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = tabSpec.Label });
            TabWidget.AddView(indicator);
            specs.Add(tabSpec);
            if (currentTab == -1)
            {
                CurrentTab = 0;
            }
        }

        public interface ITabContentFactory
        {
            View CreateTabContent(string tag);
        }

        public class TabSpec
        {
            internal TabSpec(string tag)
            {
                Tag = tag;
            }

            public string Tag { get; private set; }
            internal string Label;
            internal ITabContentFactory Factory;
            internal View View;

            public TabSpec SetIndicator(string label)
            {
                Label = label;
                return this;
            }

            public TabSpec SetContent(ITabContentFactory contentFactory)
            {
                Factory = contentFactory;
                return this;
            }
        }

        public class TabChangeEventArgs : EventArgs
        {
            public TabChangeEventArgs(string tabId)
            {
                TabId = tabId;
            }

            public string TabId { get; private set; }
        }
    }
}
