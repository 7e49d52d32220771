// Stand-in for Android (Mono.Android) on this machine: the layout inflater and the resource ids.
// A layout id is looked up by name in the app's Resource.Layout and read from <output dir>/layout/NAME.axml;
// each element becomes the widget of that name, with the id of its android:id from the app's Resource.Id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.StandIn
{
    static class Layouts
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static Assembly app;
        static Dictionary<int, string> layoutNames = new Dictionary<int, string>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();      // app ids by name
        static readonly Dictionary<int, string> idNames = new Dictionary<int, string>();
        static readonly Dictionary<string, XElement> files = new Dictionary<string, XElement>();
        static int nextId = 0x00ff0000;                                                    // ids of names the app's Resource.Id lacks

        // Android's own ids (as shown and typed on the device), and its built-in row layouts: one TextView with id text1.
        static readonly Dictionary<string, int> androidIds = typeof(Resource.Id).GetFields()
            .ToDictionary(f => f.Name.ToLowerInvariant(), f => (int)f.GetValue(null));
        static readonly Dictionary<int, string> builtIn = new Dictionary<int, string>
        {
            [Resource.Layout.SimpleListItem1] = "TextView", [Resource.Layout.SimpleSpinnerItem] = "TextView",
            [Resource.Layout.SimpleDropDownItem1Line] = "TextView", [Resource.Layout.SimpleExpandableListItem1] = "TextView",
            [Resource.Layout.SimpleListItemMultipleChoice] = "CheckedTextView",
        };

        /// <summary>Reads the app's Resource.Id and Resource.Layout (EVSAVEL.Resource, or any nested Resource.Layout) once.</summary>
        internal static void Use(Assembly assembly)
        {
            if (assembly == app || assembly == typeof(Layouts).Assembly) return;
            var types = assembly.GetTypes();
            Type Nested(string name) => types.FirstOrDefault(t => t.FullName == "EVSAVEL.Resource+" + name)
                ?? types.FirstOrDefault(t => t.Name == name && t.DeclaringType?.Name == "Resource");
            var layout = Nested("Layout");
            if (layout == null) return;
            app = assembly;
            layoutNames = Constants(layout).ToDictionary(c => c.Value, c => c.Key);
            ids.Clear(); idNames.Clear();
            foreach (var c in Constants(Nested("Id"))) { ids[c.Key] = c.Value; idNames[c.Value] = c.Key; }
        }

        static IEnumerable<KeyValuePair<string, int>> Constants(Type type) => type == null ? Enumerable.Empty<KeyValuePair<string, int>>()
            : type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int))
                .Select(f => new KeyValuePair<string, int>(f.Name, (int)f.GetRawConstantValue()));

        /// <summary>The id's name as the device shows and takes it: app ids by name, Android's list as "list", others as "android:name".</summary>
        internal static string IdName(int id)
        {
            if (idNames.TryGetValue(id, out var name)) return name == "list" ? "app:list" : name;
            var android = androidIds.FirstOrDefault(p => p.Value == id).Key;
            return android == "list" ? "list" : android != null ? "android:" + android : null;
        }

        /// <summary>The id a device command names: "list" or "android:NAME" for Android's ids, "app:NAME" or NAME for the app's.</summary>
        internal static int? IdOf(string name)
        {
            if (name == "list") return Resource.Id.List;
            if (name.StartsWith("android:")) return androidIds.TryGetValue(name.Substring(8).ToLowerInvariant(), out var a) ? a : (int?)null;
            if (name.StartsWith("app:")) name = name.Substring(4);
            return ids.TryGetValue(name, out var id) ? id : (int?)null;
        }

        static int Id(string value)
        {
            var name = value.Substring(value.IndexOf('/') + 1);
            if (value.StartsWith("@android:id/") || value.StartsWith("@+android:id/"))
                return androidIds.TryGetValue(name.ToLowerInvariant(), out var a) ? a : Generated(name);
            return ids.TryGetValue(name, out var id) ? id : Generated(name);
        }

        static int Generated(string name)
        {
            var id = nextId++;
            ids[name] = id; idNames[id] = name;
            return id;
        }

        internal static string LayoutName(int layout) =>
            layoutNames.TryGetValue(layout, out var name) ? name : throw new ArgumentException($"No layout has the resource id 0x{layout:x8} (not in Android.Resource.Layout nor the app's Resource.Layout).");

        /// <summary>LayoutInflater.Inflate: builds the view tree of a layout; with attach, adds it to root and returns root.</summary>
        internal static View Inflate(Context context, int layout, ViewGroup root, bool attach)
        {
            View view;
            if (builtIn.TryGetValue(layout, out var kind))
                view = new TextView(context) { Id = Resource.Id.Text1, Kind = kind };
            else
                view = Build(context, File(LayoutName(layout)));
            if (attach && root != null) { root.AddView(view); return root; }
            return view;
        }

        static XElement File(string name)
        {
            lock (files)
            {
                if (files.TryGetValue(name, out var root)) return root;
                var path = Path.Combine(DeviceSettings.LayoutDir, name + ".axml");
                if (!System.IO.File.Exists(path))
                    throw new FileNotFoundException($"Layout file {name}.axml (Resource.Layout.{name}) is missing from {DeviceSettings.LayoutDir}.", path);
                return files[name] = XDocument.Load(path).Root;
            }
        }

        static string Attr(XElement e, string name) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == AndroidNs)?.Value;

        static View Build(Context context, XElement e)
        {
            var name = e.Name.LocalName;
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + name, true), context);
            view.Kind = name;
            if (view is ViewGroup group)
                foreach (var child in e.Elements()) group.AddView(Build(context, child));
            if (view is TextView text) text.SetText(Attr(e, "text") ?? "");
            if (Attr(e, "id") is string id) view.Id = Id(id);
            if (Attr(e, "visibility") == "gone") view.SetVisibility(ViewStates.Gone);
            return view;
        }
    }
}
