using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The web view the benefits guide page uses in place of WebView.
    /// </summary>
    public class GifWebView : WebView
    {
    }
}
