/*
 * Page that shows a title and loads a URL in a web view, falling back to a blank page when the URL
 * is empty, whitespace or cannot be parsed; its back button pops without animation.
 */
using System;
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Views.WhatsNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WhatsNewWebviewPage : ContentPage
    {
        #region Constructor
        public WhatsNewWebviewPage(String _url, String _title)
        {
            InitializeComponent();

            On<iOS>().SetUseSafeArea(true);
            try
            {
                webTitle.Text = _title;
                // new Uri throws UriFormatException for text such as "news page" that is not an
                // absolute URI, and the catch turns that into the same blank page used for empty
                // input.
                var uri = !string.IsNullOrWhiteSpace(_url) ? new Uri(_url) : new Uri("about://blank");
                Browser.Source = uri;
            }
            catch
            {
                webTitle.Text = _title;
                Browser.Source = new Uri("about://blank");
            }
        }
        #endregion
        private async void BackButton_Tapped(object sender, EventArgs e) => await Navigation.PopAsync(false);
    }
}
