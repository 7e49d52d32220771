// Stand-in for Android (Mono.Android) on this machine: the device that plays the phone. It starts the app's
// MainLauncher activity on the Android stand-in, takes a user's commands and shows the screen after each.
// Usable in-process (tests) and from the console (Program).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace DeviceStandIn
{
    /// <summary>A user's mistake in a command (an unknown id, a hidden view...): shown as "error:", not as a crash.</summary>
    sealed class CommandException : Exception
    {
        public CommandException(string message) : base(message) { }
    }

    public sealed class Device
    {
        readonly Type launcher;
        bool started, quit;
        List<string> toasts = new List<string>();

        /// <summary>A device for the EVSAVEL app; only one device runs at a time in a process (Android's state is static).</summary>
        public Device() : this(Assembly.Load("EVSAVEL")) { }

        public Device(Assembly app)
        {
            launcher = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException($"{app.GetName().Name} has no [Activity(MainLauncher = true)]");
            Layouts.Use(app);
            Host.Reset();
        }

        /// <summary>How long a command may keep the app busy (UI queue and async work); 60 s.</summary>
        public TimeSpan Timeout { get => Host.Timeout; set => Host.Timeout = value; }

        /// <summary>The run is over: quit, the process was killed (Process.KillProcess, JavaSystem.Exit), or no activity is left.</summary>
        public bool Ended => quit || Host.Ended || started && Host.Call(() => Host.Stack.Count) == 0;

        /// <summary>The activity on top of the stack, or null.</summary>
        public Activity Activity => Host.Call(() => Host.Top);

        /// <summary>The toasts shown during the last command.</summary>
        public IReadOnlyList<string> Toasts => toasts;

        /// <summary>The last command's error (a mistake in the command, or the app's crash), or null.</summary>
        public string Error { get; private set; }

        /// <summary>The last exception the app did not catch.</summary>
        public Exception LastCrash => Host.LastCrash;

        /// <summary>Starts the MainLauncher activity and returns the first screen.</summary>
        public string Start()
        {
            started = true;
            return Act(() => Host.Application.StartActivity(new Intent(Host.Application, launcher)));
        }

        /// <summary>The view with that id (a Resource.Id name, or list for Android's list) on the top activity, or null.</summary>
        public T View<T>(string id) where T : View => Host.Call(() =>
        {
            var value = Layouts.IdOf(id) ?? throw new ArgumentException($"no id '{id}' in Resource.Id");
            return Host.Top?.FindViewById<T>(value);
        });

        /// <summary>The screen now (toasts and crashes since the last command included).</summary>
        public string Screen() => Host.Call(Render);

        /// <summary>Executes one command line and returns the screen after it (see Program for the commands).</summary>
        public string Run(string command)
        {
            var words = (command ?? "").Trim().Split(new[] { ' ' }, 2);
            var verb = words[0];
            var args = words.Length > 1 ? words[1].Trim() : "";
            switch (verb)
            {
                case "quit": quit = true; return "";
                case "":
                case "show": return Act(() => { });
            }
            if (Ended) return Act(() => throw new CommandException("the app has ended"));
            return Act(() => Execute(verb, args));
        }

        /// <summary>Runs the action on the UI thread, waits until the app is idle, returns the screen and forgets its toasts.</summary>
        string Act(Action action)
        {
            Error = null;
            string error = null;
            try { Host.Call(() => { action(); return 0; }); }
            catch (CommandException e) { error = e.Message; }
            catch (TimeoutException e) { error = e.Message; }
            catch (Exception e) { Host.Fail(e); }
            try { Host.WaitIdle(); }
            catch (TimeoutException e) { error = e.Message; }
            return Host.Call(() =>
            {
                string screen;
                lock (Host.Toasts)
                {
                    Error = error ?? Host.Crashes.LastOrDefault();
                    screen = Render() + (error == null ? "" : "error: " + Flat(error) + "\n");
                    toasts = Host.Toasts.ToList();
                    Host.Toasts.Clear(); Host.Crashes.Clear();
                }
                return screen;
            });
        }

        static void Execute(string verb, string args)
        {
            var a = args.Split(new[] { ' ' }, 2);
            var rest = a.Length > 1 ? a[1] : "";
            switch (verb)
            {
                case "type":
                {
                    Usable<EditText>(a[0], "an EditText").Text = rest;   // TEXT is the rest of the line; none clears the field
                    break;
                }
                case "click":
                    Usable<View>(a[0], "a view").PerformClick();
                    break;
                case "select":
                {
                    var spinner = Usable<AbsSpinner>(a[0], "a Spinner");
                    spinner.SetSelection(Index(rest, spinner.Count, "the spinner"));
                    break;
                }
                case "item":
                case "check":
                {
                    var list = Usable<AbsListView>(a[0], "a list or grid");
                    if (verb == "check" && list.ChoiceMode == ChoiceMode.None)
                        throw new CommandException($"'{a[0]}' is not a list with check boxes (no ChoiceMode)");
                    var n = Index(rest, list.Count, "the list");
                    list.PerformItemClick(list.Row(n), n, list.RawAdapter.GetItemId(n));
                    break;
                }
                case "menu":
                {
                    var top = NoDialog();
                    IMenuItem item;
                    if (args == "home")
                        item = top.ActionBar.HomeAsUp ? new Android.Views.MenuItem { ItemId = Android.Resource.Id.Home }
                            : throw new CommandException("the action bar shows no home (up) button");
                    else
                    {
                        var items = top.Menu != null && top.Menu.Shown ? top.Menu.Items : new List<Android.Views.MenuItem>();
                        item = items[Index(args, items.Count, "the options menu")];
                    }
                    top.OnOptionsItemSelected(item);
                    break;
                }
                case "back":
                    if (Host.OpenDialog is Dialog open) { if (open.Cancelable) open.Dismiss(); }
                    else Top().OnBackPressed();
                    break;
                case "dialog":
                {
                    var dialog = Host.OpenDialog ?? throw new CommandException("no dialog is open");
                    if (!dialog.Buttons.Any(b => b.Key == args))
                        throw new CommandException($"the dialog has no button '{args}' (buttons: {string.Join(", ", dialog.Buttons.Select(b => b.Key))})");
                    dialog.Press(args);
                    break;
                }
                case "date":
                {
                    var dialog = Host.OpenDialog as DatePickerDialog ?? throw new CommandException("no date picker is open");
                    if (!DateTime.TryParseExact(args, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        throw new CommandException("date takes YYYY-MM-DD");
                    var min = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(dialog.DatePicker.MinDate).ToLocalTime().Date;
                    if (date < min) date = min;
                    dialog.DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    dialog.Press("OK");
                    break;
                }
                default:
                    throw new CommandException($"unknown command '{verb}' (show, type, click, select, item, check, menu, back, dialog, date, quit)");
            }
        }

        static Activity Top() => Host.Top ?? throw new CommandException("no activity is shown");

        static Activity NoDialog()
        {
            var dialog = Host.OpenDialog;
            if (dialog != null)
                throw new CommandException("a dialog is open: press one of its buttons (dialog TEXT)" + (dialog.Cancelable ? " or go back" : ""));
            return Top();
        }

        /// <summary>The view named by id on the top activity, which the user can reach: shown, enabled, no dialog over it.</summary>
        static T Usable<T>(string name, string what) where T : View
        {
            var top = NoDialog();
            if (name == "") throw new CommandException("the command needs a view id");
            var id = Layouts.IdOf(name) ?? throw new CommandException($"no id '{name}' in Resource.Id");
            var view = top.FindViewById(id) ?? throw new CommandException($"'{name}' is not on the screen of {top.GetType().Name}");
            if (!(view is T typed)) throw new CommandException($"'{name}' is a {view.Kind}, not {what}");
            if (!view.IsShown) throw new CommandException($"'{name}' is not visible");
            if (!view.Enabled) throw new CommandException($"'{name}' is disabled");
            return typed;
        }

        static int Index(string number, int count, string what)
        {
            if (!int.TryParse(number.Trim(), out var n)) throw new CommandException("the command needs a number N (0-based)");
            if (n < 0 || n >= count) throw new CommandException($"{what} has no item {n} ({count} items)");
            return n;
        }

        // ---- the screen ----

        static string Render()
        {
            var s = new StringBuilder();
            var top = Host.Top;
            if (top == null) s.AppendLine("== (no activity) ==");
            else
            {
                s.AppendLine($"== {top.Label} ({top.GetType().Name}) ==");
                foreach (var view in Shown(top.Content)) Line(s, view);
                var menu = top.Menu != null && top.Menu.Shown ? top.Menu.Items.Select((m, i) => $"{i} {m.Title}").ToList() : new List<string>();
                if (top.ActionBar.HomeAsUp) menu.Insert(0, "home");
                if (menu.Count > 0) s.AppendLine("menu: " + string.Join(" | ", menu));
            }
            if (Host.OpenDialog is Dialog d)
            {
                var text = d is DatePickerDialog p ? $"date {p.DatePicker.Year:0000}-{p.DatePicker.Month + 1:00}-{p.DatePicker.DayOfMonth:00}"
                    : (d.Title == "" ? "" : Quote(d.Title) + (d.Message == "" ? "" : ": ")) + Flat(d.Message);
                s.AppendLine("dialog " + text + string.Concat(d.Buttons.Select(b => $" [{b.Key}]")));
            }
            lock (Host.Toasts)
            {
                foreach (var t in Host.Toasts) s.AppendLine("toast: " + Flat(t));
                foreach (var c in Host.Crashes) s.AppendLine("crash: " + Flat(c));
            }
            if (Host.Ended || Host.Stack.Count == 0) s.AppendLine("(the app has ended)");
            return s.ToString();
        }

        static IEnumerable<View> Shown(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            if (view is ViewGroup group)
                foreach (var child in group.Children.ToList())
                    foreach (var v in Shown(child)) yield return v;
        }

        static void Line(StringBuilder s, View view)
        {
            var name = view.Id == 0 ? null : Android.StandIn.Layouts.IdName(view.Id);
            var text = (view as TextView)?.Text;
            if (name == null && string.IsNullOrEmpty(text)) return;
            s.Append(name == null ? view.Kind : name + " " + view.Kind);
            if (text != null) s.Append(" " + Quote(text));
            if (!view.Enabled) s.Append(" (disabled)");
            if (view is AdapterView list)
            {
                var count = list.Count;
                var spinner = list as AbsSpinner;
                var checks = list is AbsListView l && l.ChoiceMode != ChoiceMode.None ? l : null;
                s.Append(spinner != null ? $" selected {list.Selected}" : $" {count} rows");
                s.AppendLine();
                for (var i = 0; i < count; i++)
                    s.AppendLine($"  {i}: " + (checks == null ? "" : checks.IsItemChecked(i) ? "[x] " : "[ ] ") + RowText(list, i));
                return;
            }
            s.AppendLine();
        }

        static string RowText(AdapterView list, int i)
        {
            try { return Flat(string.Join(" | ", Shown(list.Row(i)).OfType<TextView>().Select(t => t.Text))); }
            catch (Exception e) { Host.Fail(e); return "(crash)"; }
        }

        static string Quote(string text) => "\"" + Flat(text) + "\"";
        static string Flat(string text) => (text ?? "").Replace("\r", "").Replace("\n", "\\n");
    }
}
