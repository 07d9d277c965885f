/*
 * Shows one "what's new" item and opens its links. The constructor creates a view model with the
 * page's navigation, binds the page to it, enables the iOS safe area, then stores the passed item
 * on it. Tapping a link label routes by link type: the launcher, a pushed PDF page, or DeepLinks
 * with a menu type.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.DownloadDocument;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.WhatsNew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WhatsNewDetailPage : ContentPage
    {
        protected WhatsNewDetailPageVM whatsNewDetailPageVM;

        public WhatsNewDetailPage(WhatsNewModel whatsNew)
        {
            InitializeComponent();
            whatsNewDetailPageVM = new WhatsNewDetailPageVM(Navigation);
            BindingContext = whatsNewDetailPageVM;
            this.On<iOS>().SetUseSafeArea(true);
            whatsNewDetailPageVM.WhatsNewData = whatsNew;
        }

        private async void Link_Tapped(object sender, System.EventArgs e)
        {
            try
            {
                // The label's binding context must be a LinkModel; any other sender or context
                // throws, the empty catch swallows it, and the tap does nothing.
                var item = (sender as Label).BindingContext as LinkModel;
                switch (item.Type)
                {
                    case LinkTypes.WebView:
                        await LauncherExtension.Launcher(item.LinkUrl);
                        break;
                    case LinkTypes.PDF:
                        await Navigation.PushAsync(new PdfWebViewPage(item.LinkUrl, item.LinkText));
                        break;
                    case LinkTypes.Menu:
                        await DeepLinks.DeelLinkInApp(item.MobileAppMenuType);
                        break;
                    // Link types without a case are ignored.
                    default:
                        break;
                }
            }
            catch
            {

            }
        }
    }
}
