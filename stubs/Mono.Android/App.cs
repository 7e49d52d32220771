// Stand-in for Android (Mono.Android) on this machine: Android.App, the activities and their dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
    }

    /// <summary>Target of the app's "using static Android.App.Notification;": stays empty.</summary>
    public class Notification : Java.Lang.Object { }

    public class ActionBar : Java.Lang.Object
    {
        internal bool HomeAsUp;
        /// <summary>
        /// This stub ignores the drawable; Android paints the action bar's background with it.
        /// </summary>
        public void SetBackgroundDrawable(Drawable d) { }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { HomeAsUp = showHomeAsUp; }
    }

    public class Activity : ContextThemeWrapper
    {
        internal View Content;
        internal Menu Menu;
        internal bool Finished;
        readonly ActionBar actionBar = new ActionBar();
        readonly Window window = new Window();

        public Intent Intent { get; set; }
        public ActionBar ActionBar => actionBar;
        public Window Window => window;
        internal string Label => GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? GetType().Name;

        /// <summary>
        /// Empty here, and overrides are not checked for calling it; Android throws
        /// SuperNotCalledException when an activity's OnCreate skips the base call.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID) { Content = Layouts.Inflate(this, layoutResID, null, false); }
        public View FindViewById(int id) => Content?.Find(id);
        public T FindViewById<T>(int id) where T : View => View.As<T>(FindViewById(id), id);

        public void Finish() => Host.OnUi(() => Host.Finish(this));
        public void RunOnUiThread(Action action) => Host.OnUi(action);
        /// <summary>
        /// Here this only finishes the activity; Android also removes its task from the recent
        /// tasks list.
        /// </summary>
        public void FinishAndRemoveTask() => Finish();

        internal void Create() => OnCreate(null);

        /// <summary>What Android does when the activity is first shown or changed: its options menu, then each shown spinner's selection.</summary>
        internal void Layout()
        {
            if (Menu == null)
            {
                Menu = new Menu();
                Menu.Shown = OnCreateOptionsMenu(Menu);
            }
            foreach (var spinner in Content?.Tree().OfType<AbsSpinner>().Where(s => s.IsShown).ToList() ?? new List<AbsSpinner>())
                spinner.Settle();
        }
    }

    public class ListActivity : Activity
    {
        /// <summary>The adapter of the content's ListView with id android:list; without a content view the content is that ListView.</summary>
        public IListAdapter ListAdapter
        {
            get => List.Adapter;
            set => List.Adapter = value;
        }

        ListView List
        {
            get
            {
                if (Content == null) Content = new ListView(this) { Id = Resource.Id.List, Kind = "ListView" };
                // Android throws a RuntimeException saying the content needs a ListView with id
                // android.R.id.list; this stub throws InvalidOperationException instead.
                return FindViewById<ListView>(Resource.Id.List)
                    ?? throw new InvalidOperationException("This screen has no list with the id list.");
            }
        }
    }

    public class Dialog : Java.Lang.Object
    {
        internal readonly Context Owner;
        internal string Title = "", Message = "";
        internal bool Cancelable = true;
        internal readonly List<KeyValuePair<string, Action>> Buttons = new List<KeyValuePair<string, Action>>();

        public Dialog(Context context) { Owner = context; }

        public void Show() => Host.OnUi(() =>
        {
            // A dialog shown for a finished activity is silently skipped here, whereas Android
            // throws a BadTokenException.
            if (!(Owner is Activity a && a.Finished) && !Host.Dialogs.Contains(this)) Host.Dialogs.Add(this);
        });

        public void Dismiss() => Host.OnUi(() => Host.Dialogs.Remove(this));

        /// <summary>The device presses a button: its handler runs, then the dialog closes, as Android's AlertController does.</summary>
        internal void Press(string label)
        {
            var button = Buttons.First(b => b.Key == label);
            try { button.Value(); }
            finally { Dismiss(); }
        }
    }

    public class AlertDialog : Dialog
    {
        protected internal AlertDialog(Context context) : base(context) { }

        internal void AddButton(string text, int which, EventHandler<DialogClickEventArgs> handler)
        {
            // Android lays the buttons out as [negative] [positive]
            var button = new KeyValuePair<string, Action>(text ?? "", () => handler?.Invoke(this, new DialogClickEventArgs(which)));
            if (which == DialogClickEventArgs.Negative) Buttons.Insert(0, button); else Buttons.Add(button);
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title = "", message = "";
            readonly List<Tuple<string, int, EventHandler<DialogClickEventArgs>>> buttons = new List<Tuple<string, int, EventHandler<DialogClickEventArgs>>>();

            public Builder(Context context) { this.context = context; }
            public Builder SetTitle(string title) { this.title = title ?? ""; return this; }
            public Builder SetMessage(string message) { this.message = message ?? ""; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, DialogClickEventArgs.Positive, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, DialogClickEventArgs.Negative, handler);

            Builder Button(string text, int which, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.RemoveAll(b => b.Item2 == which);
                buttons.Add(Tuple.Create(text, which, handler));
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context) { Title = title, Message = message };
                foreach (var b in buttons) dialog.AddButton(b.Item1, b.Item2, b.Item3);
                return dialog;
            }
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; }
        /// <summary>
        /// The style is ignored in this stub; Android switches between a spinner and a horizontal
        /// bar.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style) { }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context) { Title = title ?? "", Message = message ?? "", Indeterminate = indeterminate, Cancelable = false };
            dialog.Show();
            return dialog;
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        /// <summary>monthOfYear is 0-based, as in Android.</summary>
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            if (callBack != null) DateSet += callBack;
            AddButton("Cancel", DialogClickEventArgs.Negative, null);
            AddButton("OK", DialogClickEventArgs.Positive, (s, e) =>
                DateSet?.Invoke(this, new DateSetEventArgs(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth)));
        }

        public DatePicker DatePicker { get; }
        public event EventHandler<DateSetEventArgs> DateSet;

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                View = view; Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth;
            }
            public DatePicker View { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }
}
