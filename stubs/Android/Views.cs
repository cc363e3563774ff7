// Stand-in for Android.Views: views, menus, the inflaters and the window.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum WindowFeatures
    {
        CustomTitle = 7
    }

    public class View : Java.Lang.Object
    {
        internal readonly List<View> Children = new List<View>();

        public View(Context context)
        {
            Context = context;
            Enabled = true;
        }

        public Context Context { get; private set; }

        /// <summary>
        /// Unset ids are 0 here, where Android's View.NO_ID is -1, so FindViewById(0) returns the
        /// first view without an id.
        /// </summary>
        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; }

        public View Parent { get; internal set; }

        /// <summary>Set by RegisterForContextMenu: a long press opens the context menu.</summary>
        internal bool HasContextMenu { get; set; }

        public event EventHandler Click;

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        public bool RequestFocus()
        {
            // Always true and moves no focus; Android returns false for a view that can't take
            // focus.
            return true;
        }

        public View FindViewById(int id)
        {
            return FindAll(id).FirstOrDefault();
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        internal IEnumerable<View> FindAll(int id)
        {
            if (id == Id) yield return this;
            foreach (var child in Children.ToArray())
                foreach (var found in child.FindAll(id))
                    yield return found;
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }

        public virtual void AddView(View child)
        {
            // A child that already has a parent is added again, where Android throws
            // IllegalStateException.
            child.Parent = this;
            Children.Add(child);
        }
    }

    public interface IContextMenuContextMenuInfo
    {
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
        IContextMenuContextMenuInfo MenuInfo { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    public interface IContextMenu : IMenu
    {
    }

    /// <summary>An options or context menu with its items in order.</summary>
    public class Menu : IContextMenu
    {
        internal class Item : IMenuItem
        {
            public int ItemId { get; set; }
            public string Title { get; set; }
            public IContextMenuContextMenuInfo MenuInfo { get; set; }
        }

        internal readonly List<Item> Items = new List<Item>();

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // groupId and order are dropped, so items keep the order they were added in; Android
            // sorts them by order.
            var item = new Item { ItemId = itemId, Title = title };
            Items.Add(item);
            return item;
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        /// <summary>Reads Resources/menu/NAME.xml: each item's android:id and android:title.</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            var res = Device.Resources;
            var file = Path.Combine(res.Folder, "menu", res.NameOf(menuRes).Substring(5) + ".xml");
            // Descendants takes the items of nested submenus into this one flat menu, where
            // Android builds them as submenus.
            foreach (var item in XDocument.Load(file).Descendants("item"))
            {
                menu.Add(0, LayoutInflater.IdAttribute(item), 0, LayoutInflater.TextAttribute(item, "title"));
            }
        }
    }

    /// <summary>
    /// Builds views from Resources/layout/NAME.axml by tag, with android:id, android:text and
    /// android:visibility.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        readonly Context _context;

        internal LayoutInflater(Context context)
        {
            _context = context;
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            View view;
            if (resource == Android.Resource.Layout.SimpleSpinnerItem || resource == Android.Resource.Layout.SimpleSpinnerDropDownItem)
            {
                view = new TextView(_context);
            }
            else
            {
                var res = Device.Resources;
                var name = res.NameOf(resource);
                if (name == null || !name.StartsWith("layout/"))
                {
                    throw new Android.Content.Res.Resources.NotFoundException("Layout resource ID #0x" + resource.ToString("x"));
                }
                view = Build(XDocument.Load(Path.Combine(res.Folder, "layout", name.Substring(7) + ".axml")).Root);
            }
            if (attachToRoot && root != null)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        internal static int IdAttribute(XElement element)
        {
            var id = (string)element.Attribute(AndroidNs + "id");
            return id == null ? 0 : Device.Resources.IdOf("id", id.Substring(id.IndexOf('/') + 1));
        }

        internal static string TextAttribute(XElement element, string name)
        {
            var text = (string)element.Attribute(AndroidNs + name);
            if (text != null && text.StartsWith("@string/"))
            {
                text = Device.Resources.GetString(Device.Resources.IdOf("string", text.Substring(8)));
            }
            return text;
        }

        View Build(XElement element)
        {
            View view;
            switch (element.Name.LocalName)
            {
                case "LinearLayout": view = new LinearLayout(_context); break;
                case "TextView": view = new TextView(_context); break;
                case "EditText": view = new EditText(_context); break;
                case "Button": view = new Button(_context); break;
                case "CheckBox": view = new CheckBox(_context); break;
                case "ImageView": view = new ImageView(_context); break;
                case "ProgressBar": view = new ProgressBar(_context); break;
                case "ListView": view = new ListView(_context); break;
                case "Spinner": view = new Spinner(_context); break;
                // Only the listed tags build a view; Android inflates any View class a layout
                // names.
                default: throw new InvalidOperationException("no view for tag " + element.Name.LocalName);
            }
            view.Id = IdAttribute(element);
            var text = TextAttribute(element, "text");
            if (text != null && view is TextView textView)
            {
                textView.Text = text;
            }
            var visibility = (string)element.Attribute(AndroidNs + "visibility");
            if (visibility != null)
            {
                view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
            }
            foreach (var child in element.Elements())
            {
                ((ViewGroup)view).AddView(Build(child));
            }
            return view;
        }
    }

    /// <summary>The activity's window: the custom title above the content.</summary>
    public class Window : Java.Lang.Object
    {
        readonly Activity _activity;

        internal Window(Activity activity)
        {
            _activity = activity;
        }

        internal View Title { get; private set; }

        internal View Content { get; set; }

        public void SetFeatureInt(WindowFeatures featureId, int value)
        {
            // featureId is ignored: any feature inflates value as the title layout, while on
            // Android only CustomTitle takes a layout id.
            Title = _activity.LayoutInflater.Inflate(value, null);
        }

        public View FindViewById(int id)
        {
            return Title?.FindViewById(id) ?? Content?.FindViewById(id);
        }
    }
}
