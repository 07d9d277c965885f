// Stand-in: SimpleAuth. The app only names its account type and, on Android, activates its custom-tabs
// sign-in and declares the callback activity; no sign-in runs through it here.
namespace SimpleAuth
{
    public class Account { }

    public static class NativeCustomTabsAuthenticator
    {
        public static void Activate(Android.App.Application application) { }
    }
}

namespace SimpleAuth.Droid.CustomTabs
{
    /// <summary>The activity the sign-in page's redirect comes back to.</summary>
    public class SimpleAuthCallbackActivity : Android.App.Activity { }
}

// Markers: the app imports these namespaces and uses nothing from them.
namespace SimpleAuth.Providers { internal static class NamespaceMarker { } }
namespace SimpleAuth.Shared.Services { internal static class NamespaceMarker { } }
namespace SimpleAuth.Shared.Models { internal static class NamespaceMarker { } }
namespace SimpleAuth.Providers.Abstractions.Models { internal static class NamespaceMarker { } }
