// Stand-in: Refractored.XamForms.PullToRefresh, whose Android renderer the app's Android head initialises.
// There is no native view to render here.
namespace Refractored.XamForms.PullToRefresh.Droid
{
    public class PullToRefreshLayoutRenderer
    {
        public static void Init() { }
    }
}

namespace Refractored.XamForms.PullToRefresh
{
    // Marker: the app imports this namespace and uses nothing from it.
    internal static class NamespaceMarker { }
}
