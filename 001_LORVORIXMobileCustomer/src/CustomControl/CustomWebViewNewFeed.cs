using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The web view a news-feed article is shown in.
    /// </summary>
    public class CustomWebViewNewFeed : WebView
    {
    }
}
