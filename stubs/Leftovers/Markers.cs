// Stand-in: namespaces the app imports with `using` and uses nothing from: FormsControls.Base (a
// third-party page library) and three left over from other apps' code. A namespace exists only where a type
// is in it, so each holds an internal marker.
namespace FormsControls.Base { internal static class NamespaceMarker { } }
namespace LanguageResources { internal static class NamespaceMarker { } }
namespace MonitorShopApp.MProgressDialog { internal static class NamespaceMarker { } }
namespace MelbeVex.Connection.MelbeVex_iGop_Service { internal static class NamespaceMarker { } }
