/*
 * Renderer registered for the CustomWebViewNewFeed type itself, so that control is drawn here
 * rather than by the renderer registered for every WebView, and it gets none of that renderer's
 * zoom, cache or loading setup.
 */
using Android.Content;
using LORVORIX.MobileCustomer.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(LORVORIX.MobileCustomer.CustomControl.CustomWebViewNewFeed), typeof(CustomWebViewNewFeedRenderer))]
namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    /// <summary>
    /// Renders the news-feed web view; it adds nothing over WebViewRenderer.
    /// </summary>
    public class CustomWebViewNewFeedRenderer : WebViewRenderer
    {
        public CustomWebViewNewFeedRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

        }
    }
}
