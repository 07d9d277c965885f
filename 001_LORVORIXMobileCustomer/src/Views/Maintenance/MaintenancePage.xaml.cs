/*
 * Builds the page from XAML, binds it to a new view model given the page's navigation, and keeps
 * iOS content within the safe area.
 */
using LORVORIX.MobileCustomer.Resources;
using FormsControls.Base;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Maintenance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaintenancePage : ContentPage
    {
        protected MaintenancePageVM maintenancePageVM;
        public MaintenancePage()
        {
            InitializeComponent();
            this.maintenancePageVM = new MaintenancePageVM(Navigation);
            this.BindingContext = maintenancePageVM;
            // Takes effect only on iOS, insetting content away from notches and system bars.
            this.On<iOS>().SetUseSafeArea(true);
        }

    }
}
