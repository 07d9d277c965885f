/*
 * Builds a HomeViewModel that shares this page's navigation stack, makes it the binding context
 * for the XAML, and forwards health-kit button clicks to it.
 */
using LORVORIX.MobileCustomer.ViewModels;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        protected HomeViewModel HomeVM;

        public HomePage()
        {
            InitializeComponent();

            // Passing Navigation lets the view model navigate on this page's behalf.
            HomeVM = new HomeViewModel(Navigation);
            BindingContext = HomeVM;
        }

        private void HelathKitButton_Clicked(object sender, EventArgs e)
        {
            HomeVM.OnHealthKitAsync();
        }
    }
}
