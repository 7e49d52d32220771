// Stand-in for Android (Mono.Android) on this machine: Android.Views, the view tree, the inflater and the options menu.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.StandIn;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper { }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum SoftInput { StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustResize = 0x10, AdjustPan = 0x20 }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// The mode is ignored, so the soft keyboard setting has no effect in this stub.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }
    }

    public class View : Java.Lang.Object
    {
        internal readonly Context Owner;
        internal int Id;
        internal string Kind;          // the layout's element name, shown on the screen
        internal ViewGroup Parent;
        ViewStates visibility;

        public View(Context context) { Owner = context; Kind = GetType().Name; }

        public event EventHandler Click;
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool NestedScrollingEnabled { get; set; }

        public ViewStates Visibility
        {
            get => visibility;
            set { visibility = value; Host.RequestLayout(); }
        }

        internal void SetVisibility(ViewStates value) { visibility = value; }
        internal bool IsShown => visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);

        /// <summary>
        /// This always returns true and moves no focus, while Android returns whether the view took
        /// focus.
        /// </summary>
        public bool RequestFocus() => true;
        /// <summary>
        /// The colour is ignored, unlike Android, which gives the view a ColorDrawable background.
        /// </summary>
        public void SetBackgroundColor(Color color) { }
        internal bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public View FindViewById(int id) => Find(id);
        public T FindViewById<T>(int id) where T : View => As<T>(Find(id), id);

        internal virtual View Find(int id) => Id == id ? this : null;
        internal virtual IEnumerable<View> Tree() { yield return this; }

        internal static T As<T>(View view, int id) where T : View =>
            view == null || view is T ? (T)view
            : throw new InvalidCastException($"View '{Layouts.IdName(id) ?? id.ToString()}' is a {view.Kind}, not a {typeof(T).Name}.");
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }

        internal void AddView(View child)
        {
            child.Parent = this;
            children.Add(child);
        }

        internal IReadOnlyList<View> Children => children;
        internal override View Find(int id) => Id == id ? this : children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        internal override IEnumerable<View> Tree() => base.Tree().Concat(children.SelectMany(c => c.Tree()));
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Layouts.Inflate(context, resource, root, attachToRoot);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    sealed class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public int Order;
        public string Title;
    }

    sealed class Menu : IMenu
    {
        readonly List<MenuItem> items = new List<MenuItem>();
        internal bool Shown;

        /// <summary>
        /// groupId is ignored, while Android keeps it to show, hide or check the items of a group
        /// together.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem { ItemId = itemId, Order = order, Title = title ?? "" };
            items.Add(item);
            return item;
        }

        /// <summary>The items as shown: by order, then as added.</summary>
        internal IReadOnlyList<MenuItem> Items => items.OrderBy(i => i.Order).ToList();
    }
}
