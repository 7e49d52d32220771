// Stand-in for Android (Mono.Android) on this machine: Android.Widget, the widgets, adapters and toasts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.StandIn;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>Setting the text raises TextChanged, as Android's text watchers see every SetText.</summary>
        public string Text
        {
            get => text;
            set
            {
                var before = text.Length;
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before, text.Length));
            }
        }

        internal void SetText(string value) { text = value ?? ""; }
    }

    public class EditText : TextView { public EditText(Context context) : base(context) { } }
    public class Button : TextView { public Button(Context context) : base(context) { } }
    public class ImageView : View { public ImageView(Context context) : base(context) { } }
    public class ImageButton : ImageView { public ImageButton(Context context) : base(context) { } }
    public class ProgressBar : View { public ProgressBar(Context context) : base(context) { } }
    public class LinearLayout : ViewGroup { public LinearLayout(Context context) : base(context) { } }
    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { var today = DateTime.Today; UpdateDate(today.Year, today.Month - 1, today.Day); }

        /// <summary>The earliest date, in milliseconds since 1970-01-01 (UTC).</summary>
        public long MinDate { get; set; }
        internal int Year, Month, DayOfMonth;   // Month is 0-based
        /// <summary>
        /// The date is taken as given, with no clamp to MinDate, while Android's picker keeps its
        /// date at or after MinDate.
        /// </summary>
        internal void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly IList objects;
        readonly int resource;

        public ArrayAdapter(Context context, int textViewResourceId, IList objects)
        {
            Context = context;
            resource = textViewResourceId;
            // A null list becomes an empty one, so Count is 0, while Android's ArrayAdapter fails
            // on a null list.
            this.objects = objects ?? new ArrayList();
        }

        public Context Context { get; }
        public override int Count => objects.Count;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(objects[position]);
        public override long GetItemId(int position) => position;

        /// <summary>Inflates the row layout, whose root must be a TextView, and shows the item's ToString() in it.</summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? Layouts.Inflate(Context, resource, parent, false);
            var text = view as TextView ?? throw new InvalidOperationException($"The row layout {resource:x8} is a {view.Kind}, not a TextView.");
            text.Text = objects[position]?.ToString() ?? "null";
            return view;
        }

        /// <summary>
        /// This is ignored, so drop-down rows use the same layout as the rows themselves.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects as IList ?? objects?.ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, objects) { }
    }

    public abstract class AdapterView : ViewGroup
    {
        internal int Selected = -1;
        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal abstract IAdapter RawAdapter { get; }
        internal int Count => RawAdapter?.Count ?? 0;
        internal View Row(int position) => RawAdapter.GetView(position, null, this);

        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter == null || position < 0 ? null : RawAdapter.GetItem(position);
        public Java.Lang.Object SelectedItem => Selected >= 0 && Selected < Count ? GetItemAtPosition(Selected) : null;

        /// <summary>A tap on row position: Android calls the ItemClick handlers with the row's view.</summary>
        internal virtual void PerformItemClick(View view, int position, long id) =>
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));

        internal void RaiseItemSelected(int position) =>
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, RawAdapter.GetItemId(position)));

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : IAdapter
    {
        T adapter;
        protected AdapterView(Context context) : base(context) { }
        public virtual T Adapter { get => adapter; set => adapter = value; }
        internal override IAdapter RawAdapter => adapter;
    }

    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2, MultipleModal = 3 }

    public class AbsListView : AdapterView<IListAdapter>
    {
        readonly SortedDictionary<int, bool> checks = new SortedDictionary<int, bool>();
        public AbsListView(Context context) : base(context) { }

        public override IListAdapter Adapter
        {
            get => base.Adapter;
            set { base.Adapter = value; checks.Clear(); }
        }

        public ChoiceMode ChoiceMode { get; set; }
        public bool IsItemChecked(int position) => checks.TryGetValue(position, out var c) && c;
        public int CheckedItemCount => ChoiceMode == ChoiceMode.None ? 0 : checks.Values.Count(c => c);
        public SparseBooleanArray CheckedItemPositions => ChoiceMode == ChoiceMode.None ? null : new SparseBooleanArray(checks);

        /// <summary>In a choice mode a tap also checks the row (toggles it in multiple choice), as Android's AbsListView does.</summary>
        internal override void PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single) { checks.Clear(); checks[position] = true; }
            else if (ChoiceMode != ChoiceMode.None) checks[position] = !IsItemChecked(position);
            base.PerformItemClick(view, position, id);
        }
    }

    public class ListView : AbsListView { public ListView(Context context) : base(context) { } }
    public class GridView : AbsListView { public GridView(Context context) : base(context) { } }

    public class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        int reported = -1;
        public AbsSpinner(Context context) : base(context) { }

        /// <summary>A new adapter selects its first item; ItemSelected follows when the activity is next laid out.</summary>
        public override ISpinnerAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                base.Adapter = value;
                Selected = value != null && value.Count > 0 ? 0 : -1;
                reported = -1;
                Host.RequestLayout();
            }
        }

        public void SetSelection(int position)
        {
            Selected = position;
            Host.RequestLayout();
        }

        /// <summary>Layout: raise ItemSelected when the selection differs from the one last reported.</summary>
        internal void Settle()
        {
            if (Selected == reported || Selected < 0 || Selected >= Count) return;
            reported = Selected;
            RaiseItemSelected(Selected);
        }
    }

    public class Spinner : AbsSpinner { public Spinner(Context context) : base(context) { } }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        /// <summary>
        /// Only the text is kept, and MakeText's duration is dropped. Off the UI thread, MakeText
        /// throws InvalidOperationException, where Android throws a RuntimeException.
        /// </summary>
        readonly string text;
        Toast(string text) { this.text = text; }

        /// <summary>As on Android, made only on the UI thread: a thread with no looper throws.</summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) =>
            Host.OnUiThread ? new Toast(text) : throw new InvalidOperationException("Can't toast on a thread that has not called Looper.prepare()");

        /// <summary>Recorded for the device's screen.</summary>
        public void Show() => Host.Toast(text);
    }
}
