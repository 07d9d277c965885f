using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The web view the guide and document pages show a PDF address in.
    /// </summary>
    public class CustomPdfWebview : WebView
    {
    }
}
