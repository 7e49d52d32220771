// Stand-in for Android (Mono.Android) on this machine: namespaces the app imports but uses nothing from.
// A using of a namespace that no assembly declares does not compile, so each gets one internal type.
namespace Android.Annotation { internal static class Placeholder { } }
namespace Android.Content.PM { internal static class Placeholder { } }
namespace Android.Content.Res { internal static class Placeholder { } }
namespace Android.Database { internal static class Placeholder { } }
namespace Android.Database.Sqlite { internal static class Placeholder { } }
namespace Android.Hardware.Display { internal static class Placeholder { } }
namespace Android.Icu.Text { internal static class Placeholder { } }
namespace Android.Locations { internal static class Placeholder { } }
namespace Android.Media { internal static class Placeholder { } }
namespace Android.Preferences { internal static class Placeholder { } }
namespace Android.Provider { internal static class Placeholder { } }
namespace Android.Renderscripts { internal static class Placeholder { } }
namespace Android.Sax { internal static class Placeholder { } }
namespace Android.Text.Style { internal static class Placeholder { } }
namespace Android.Views.Animations { internal static class Placeholder { } }
namespace Android.Views.InputMethods { internal static class Placeholder { } }
namespace Java.Interop { internal static class Placeholder { } }
namespace Java.Lang.Reflect { internal static class Placeholder { } }
namespace Java.Math { internal static class Placeholder { } }
namespace Java.Text { internal static class Placeholder { } }
namespace Java.Util.Concurrent { internal static class Placeholder { } }
namespace Java.Util.Regex { internal static class Placeholder { } }
namespace Java.Util.Zip { internal static class Placeholder { } }
