// Stand-in for Android (Mono.Android) on this machine: Context, Intent and Bundle, the Android.OS process,
// Android.Runtime's resource hook, and Android's own resource ids and row layouts.
using System;
using System.Collections.Generic;
using Android.Net;
using Android.OS;
using Android.StandIn;
using Android.Telephony;
using Android.Views;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 0x0102002c;
            public const int List = 0x0102000a;
            public const int Text1 = 0x01020014;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleExpandableListItem1 = 0x01090006;
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleDropDownItem1Line = 0x0109000a;
            public const int SimpleListItemMultipleChoice = 0x01090010;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string TelephonyService = "phone";
        public const string ConnectivityService = "connectivity";

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService: return new LayoutInflater(this);
                case TelephonyService: return new TelephonyManager();
                case ConnectivityService: return new ConnectivityManager();
                default: return null;
            }
        }

        /// <summary>As on Android, the activity starts after the current UI message: it is created, given the intent, its OnCreate runs, and it goes on top.</summary>
        public virtual void StartActivity(Intent intent)
        {
            if (intent?.Component == null) throw new InvalidOperationException("No Activity found to handle Intent (it names no activity class)");
            Host.Post(() => Host.Launch(intent));
        }

        public virtual Context ApplicationContext => Host.Application;
    }

    public class ContextWrapper : Context { }

    public class Intent : Java.Lang.Object
    {
        Bundle extras;
        internal readonly Type Component;

        public Intent() { }
        public Intent(Context packageContext, Type type) { Component = type; }

        public Intent PutExtra(string name, string value) { (extras ?? (extras = new Bundle())).Put(name, value); return this; }
        public Intent PutExtra(string name, int value) { (extras ?? (extras = new Bundle())).Put(name, value); return this; }

        /// <summary>Null when no extra was put, as on Android; otherwise a copy.</summary>
        public Bundle Extras => extras == null ? null : new Bundle(extras);
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal const int Positive = -1, Negative = -2;
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values;
        public Bundle() { values = new Dictionary<string, object>(); }
        public Bundle(Bundle b) { values = new Dictionary<string, object>(b.values); }
        internal void Put(string key, object value) { values[key] = value; }

        /// <summary>The string put under key; null when absent or not a string (an int put with PutExtra(string, int)).</summary>
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
    }

    public static class Process
    {
        public static int MyPid() => System.Diagnostics.Process.GetCurrentProcess().Id;

        /// <summary>Killing the app's own process ends the device's run: no more of the app's code runs after this call.</summary>
        public static void KillProcess(int pid)
        {
            if (pid != MyPid()) return;
            Host.Ended = true;
            throw new ProcessEndedException();
        }
    }
}
