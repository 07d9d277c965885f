/*
 * Builds a page whose bindings resolve against a view model that is given this page's navigation
 * stack, and keeps its content inside the iOS safe area.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Models;

namespace LORVORIX.MobileCustomer.Views.ElectronicPolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuccessElePolicyPage : ContentPage
    {
        protected SuccessElePolicyPageVM successElePolicyPageVM;
        public SuccessElePolicyPage()
        {
            InitializeComponent();
            successElePolicyPageVM = new SuccessElePolicyPageVM(this.Navigation);
            // Assigned after the view model exists, so XAML bindings resolve against it.
            this.BindingContext = successElePolicyPageVM;
            // Applies only on iOS, keeping content clear of the notch and home indicator.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
        }
    }
}
