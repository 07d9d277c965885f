/*
 * Renderer registered for every Xamarin.Forms WebView. On attach it turns on pinch zoom without
 * on-screen buttons, fits pages to the screen width, and disables caching and universal file-URL
 * access. For a CustomWebView it also loads the Uri itself, wrapping PDFs in an embedded web
 * viewer page.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using LORVORIX.MobileCustomer.Droid.Renderer;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly:ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(CustomWebViewRenderer))]
namespace LORVORIX.MobileCustomer.Droid.Renderer
{
    public class CustomWebViewRenderer : WebViewRenderer
    {

        public CustomWebViewRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                var element = this.Element as CustomControl.CustomWebView;

                Control.Settings.BuiltInZoomControls = true;
                Control.Settings.DisplayZoomControls = false;
                Control.Settings.LoadWithOverviewMode = true;
                Control.Settings.UseWideViewPort = true;
                Control.Settings.SetRenderPriority(WebSettings.RenderPriority.High);

                // API 19 and above get a hardware layer; earlier versions draw in a software
                // layer.
                if ((int)Build.VERSION.SdkInt >= 19)
                {
                    Control.SetLayerType(LayerType.Hardware, null);
                }
                else
                {
                    Control.SetLayerType(LayerType.Software, null);
                }

                Control.Settings.CacheMode = CacheModes.NoCache;
                Control.Settings.AllowUniversalAccessFromFileURLs = false;

                // Plain WebViews receive the settings above, but nothing is loaded here.
                if (element == null)
                {
                    return;
                }

                if (!element.IsPdf)
                {
                    Control.LoadUrl(element.Uri);
                }
                else
                {
                    // PDF addresses are appended as the url query value of an online viewer page,
                    // and that page is what gets loaded.
                    Control.LoadUrl("https://drive.google.com/viewerng/viewer?embedded=true&url=" + element.Uri);
                }
            }

        }
    }
}
