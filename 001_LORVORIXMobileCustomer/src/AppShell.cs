using Xamarin.Forms;

namespace LORVORIX.MobileCustomer
{
    /// <summary>
    /// The Shell the app navigates with by route, when there is one.
    /// </summary>
    public static class AppShell
    {
        public static Shell Current { get; set; }
    }
}
