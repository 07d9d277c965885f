// Stand-in: the Android platform's base types (Mono.Android). No Android runtime can be had here; the
// app's Android head and the plug-ins' Android entry points are built against these.
namespace Android.Content
{
    public class Context { }

    public class ContextWrapper : Context { }

    public class Intent { }

    [System.Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, SingleTop = 0x20000000, NoHistory = 0x40000000 }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.OS
{
    public sealed class Bundle { }
}

namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper { }
}

namespace Android.App
{
    public class Activity : Android.Views.ContextThemeWrapper { }

    public class Application : Android.Content.ContextWrapper { }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { Argb = argb; }

        public int Argb { get; }
    }
}
