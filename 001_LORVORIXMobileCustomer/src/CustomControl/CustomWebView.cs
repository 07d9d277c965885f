using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A web view given its address as Uri; IsPdf tells the platform renderer to open the address
    /// as a PDF document.
    /// </summary>
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty UriProperty = BindableProperty.Create(nameof(Uri), typeof(string), typeof(CustomWebView),
            propertyChanged: (b, o, n) => ((CustomWebView)b).Source = (string)n);
        public static readonly BindableProperty IsPdfProperty = BindableProperty.Create(nameof(IsPdf), typeof(bool), typeof(CustomWebView), false);

        public string Uri { get => (string)GetValue(UriProperty); set => SetValue(UriProperty, value); }
        public bool IsPdf { get => (bool)GetValue(IsPdfProperty); set => SetValue(IsPdfProperty, value); }
    }
}
