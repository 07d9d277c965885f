/*
 * Shows a failure page whose view model gets this page's navigation service. Each time the page
 * appears, it waits for the view model to load its web source, then shows or hides two labels from
 * its IsVisible flag. The back button rebuilds the app's root around a new homepage rather than
 * popping back.
 */
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace LORVORIX.MobileCustomer.Views.VAS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VasFailedPage : ContentPage
    {
        private VasFailedPageVM vasFailedPageVM;
        public VasFailedPage()
        {
            InitializeComponent();
            vasFailedPageVM = new VasFailedPageVM(Navigation);
            this.BindingContext = vasFailedPageVM;
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }

        protected override bool OnBackButtonPressed()
        {
            // Replacing MainPage with a new NavigationPage drops the whole current stack, and
            // returning true stops the default back navigation.
            var root = new NavigationPage(new HomepageCustomerPage());
            Application.Current.MainPage = root;
            return true;
        }



        protected async override void OnAppearing()
        {
            base.OnAppearing();
            await vasFailedPageVM.GetWebSource();
            // The value is assigned once after the awaited load, so these labels show IsVisible as
            // it was at that moment.
            this.labelVasNotfoundSection2.IsVisible = vasFailedPageVM.IsVisible;
            this.labelVasNotfoundSection3.IsVisible = vasFailedPageVM.IsVisible;
        }
    }
}
