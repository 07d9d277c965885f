/*
 * Shows a start page that, as soon as it appears, pushes LandingPage onto the application's main
 * navigation stack.
 */
using LORVORIX.MobileCustomer.Views.Landing;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Start
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartPage : ContentPage
    {
        public StartPage()
        {
            InitializeComponent();

        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // MainPage must be a NavigationPage, or the as cast yields null and this call throws;
            // OnAppearing runs on each reappearance, so returning here pushes another LandingPage.
            await (Application.Current.MainPage as Xamarin.Forms.NavigationPage).PushAsync(new LandingPage());
        }
    }
}
