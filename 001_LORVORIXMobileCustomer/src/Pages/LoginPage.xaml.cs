/*
 * Login screen whose bindings resolve against a LoginViewModel; each time it appears it awaits a
 * fingerprint status check, and a button starts authentication through the platform's ILocalAuth
 * service.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.ViewModels;

namespace LORVORIX.MobileCustomer.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        protected LoginViewModel LoginVM;

        public LoginPage()
        {
            InitializeComponent();
            LoginVM = new LoginViewModel(Navigation);
            BindingContext = LoginVM;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, not just the first, so the status is rechecked when the
            // user returns here.
            await LoginVM.CheckFingerPrintStatus();
        }

        private  void LocalAuthButton_Clicked(object sender, EventArgs e)
        {
            // DependencyService returns the implementation registered for the running platform.
            var wind = DependencyService.Get<ILocalAuth>();
            wind.AuthenticateUser();
        }
    }
}
