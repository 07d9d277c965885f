/*
 * Shows a registration mismatch screen bound to a view model that receives this page's navigation.
 * Its hardware back button sends the app to a fresh landing page.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using NavigationPage = Xamarin.Forms.NavigationPage;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    public partial class RegisterMismatchPage : ContentPage
    {
        protected RegisterMismatchPageVM maintenancePageVM;

        public RegisterMismatchPage()
        {
            InitializeComponent();
            // The view model is built before it becomes the binding context, so bindings resolve
            // against it from the start.
            maintenancePageVM = new RegisterMismatchPageVM(Navigation);
            BindingContext = maintenancePageVM;

            On<iOS>().SetUseSafeArea(true);
        }

        protected override bool OnBackButtonPressed()
        {
            // Replacing MainPage drops the whole existing navigation stack, so the user can't
            // return here.
            Application.Current.MainPage = new NavigationPage(new Landing.LandingPage());
            // Returning true stops the default back navigation from also running.
            return true;
        }
    }
}
