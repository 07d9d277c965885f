/*
 * Sets up a page that builds its view model with this page's navigation service, binds to it, and
 * keeps content inside the iOS safe area.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using LORVORIX.MobileCustomer.Models;
using Acr.UserDialogs;
using Autofac;
namespace LORVORIX.MobileCustomer.Views.HeadOffice
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeadOfficePage : ContentPage
    {
        protected HeadOfficePageVM headOfficePageVM;

        public HeadOfficePage()
        {
            InitializeComponent();
            headOfficePageVM = new HeadOfficePageVM(Navigation);
            BindingContext = headOfficePageVM;
            // Keeps content clear of the iOS status bar and notch; this setting has no effect on
            // other platforms.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }
    }
}
