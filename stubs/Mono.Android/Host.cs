// Stand-in for Android (Mono.Android) on this machine: the host that plays Android's part for the app,
// one UI thread with its message queue, the activity stack, the open dialogs, the toasts and the crashes.
// The device (stubs/device) drives it; nothing here is Android API, so it is internal to the device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Content;

[assembly: InternalsVisibleTo("device")]

namespace Android.StandIn
{
    /// <summary>Thrown by Process.KillProcess and JavaSystem.Exit: the app's process is gone, so no more of its code runs.</summary>
    public sealed class ProcessEndedException : Exception
    {
        public ProcessEndedException() : base("The app's process was ended.") { }
    }

    /// <summary>The UI thread's SynchronizationContext: continuations of the app's awaits come back to the UI queue.</summary>
    sealed class UiContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => Host.Post(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => Host.Call(() => { d(state); return 0; });
        public override void OperationStarted() => Host.Operation(+1);
        public override void OperationCompleted() => Host.Operation(-1);
        public override SynchronizationContext CreateCopy() => this;
    }

    sealed class AppContext : ContextWrapper { }

    static class Host
    {
        static readonly object gate = new object();
        static readonly Queue<Action> queue = new Queue<Action>();
        static int busy, operations;   // actions queued or running; async void methods not yet completed
        static bool layoutPosted;
        static Thread thread;

        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();
        internal static readonly List<string> Toasts = new List<string>(), Crashes = new List<string>();
        internal static readonly Context Application = new AppContext();
        internal static Exception LastCrash;
        internal static volatile bool Ended;
        internal static TimeSpan Timeout = TimeSpan.FromSeconds(60);

        internal static bool OnUiThread => Thread.CurrentThread == thread;
        internal static Activity Top => Stack.Count == 0 ? null : Stack[Stack.Count - 1];
        internal static Dialog OpenDialog => Dialogs.LastOrDefault();

        /// <summary>Starts the UI thread once and forgets the previous run's activities, dialogs and messages.</summary>
        internal static void Reset()
        {
            lock (gate)
            {
                if (thread == null)
                {
                    thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
                    thread.Start();
                }
            }
            Call(() =>
            {
                foreach (var a in Stack) a.Finished = true;
                Stack.Clear(); Dialogs.Clear();
                lock (Toasts) { Toasts.Clear(); Crashes.Clear(); }
                LastCrash = null; Ended = false;
                lock (gate) operations = 0;   // async work a previous run left behind is not waited for
                return 0;
            });
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            while (true)
            {
                Action action;
                lock (gate)
                {
                    while (queue.Count == 0) Monitor.Wait(gate);
                    action = queue.Dequeue();
                }
                try { action(); }
                catch (Exception e) { Fail(e); }
                finally { lock (gate) { busy--; Monitor.PulseAll(gate); } }
            }
        }

        internal static void Post(Action action)
        {
            lock (gate) { queue.Enqueue(action); busy++; Monitor.PulseAll(gate); }
        }

        /// <summary>Runs the action now when on the UI thread, else posts it (as Android's Activity.RunOnUiThread).</summary>
        internal static void OnUi(Action action)
        {
            if (OnUiThread) action(); else Post(action);
        }

        internal static void Operation(int delta)
        {
            lock (gate) { operations += delta; Monitor.PulseAll(gate); }
        }

        /// <summary>Runs f on the UI thread and returns its result; its exception is thrown here, not recorded as a crash.</summary>
        internal static T Call<T>(Func<T> f)
        {
            if (OnUiThread) return f();
            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { result = f(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } });
                if (!done.Wait(Timeout)) throw new TimeoutException($"The UI thread is still busy after {Timeout.TotalSeconds:0} s.");
            }
            error?.Throw();
            return result;
        }

        /// <summary>Waits until the UI queue is empty and no async void method of the app is still running.</summary>
        internal static void WaitIdle()
        {
            var deadline = DateTime.UtcNow + Timeout;
            lock (gate)
                while (busy > 0 || operations > 0)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) throw new TimeoutException($"The app is still busy after {Timeout.TotalSeconds:0} s.");
                    Monitor.Wait(gate, left);
                }
        }

        /// <summary>An exception the app did not catch: Android would stop the app; here it is shown and the device goes on.</summary>
        internal static void Fail(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null) e = e.InnerException;
            if (e is ProcessEndedException) { Ended = true; return; }
            var frame = new System.Diagnostics.StackTrace(e).GetFrames()?
                .Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType != null && m.DeclaringType.Assembly != typeof(Host).Assembly && m.DeclaringType.Assembly != typeof(object).Assembly);
            lock (Toasts)
            {
                LastCrash = e;
                Crashes.Add($"{e.GetType().Name}: {e.Message}" + (frame == null ? "" : $" (at {frame.DeclaringType.FullName}.{frame.Name})"));
            }
        }

        internal static void Toast(string text)
        {
            lock (Toasts) Toasts.Add(text ?? "");
        }

        /// <summary>Creates the activity the intent names, gives it the intent, runs OnCreate and puts it on top of the stack.</summary>
        internal static void Launch(Intent intent)
        {
            Layouts.Use(intent.Component.Assembly);
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Stack.Add(activity);
            try { activity.Create(); }
            finally { RequestLayout(); }
        }

        internal static void Finish(Activity activity)
        {
            activity.Finished = true;
            if (!Stack.Remove(activity)) return;
            Dialogs.RemoveAll(d => d.Owner == activity);
            RequestLayout();
        }

        /// <summary>Lays out the top activity after the current message, as Android does after OnCreate and after a change.</summary>
        internal static void RequestLayout()
        {
            lock (gate) { if (layoutPosted) return; layoutPosted = true; }
            Post(() => { lock (gate) layoutPosted = false; Top?.Layout(); });
        }
    }
}
