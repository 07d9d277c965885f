/*
 * Builds a page whose bindings use a view model given this page's navigation stack, and keeps its
 * content inside the iOS safe area.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeAddressSuccessPage : ContentPage
    {
        protected ChangeAddressSuccessPageVM changeAddressSuccessPageVM;
     
        public ChangeAddressSuccessPage()
        {
            InitializeComponent();
            // The view model gets this page's Navigation so it can move between pages from here.
            changeAddressSuccessPageVM = new ChangeAddressSuccessPageVM(this.Navigation);
            BindingContext = changeAddressSuccessPageVM;

            // Applies only on iOS, padding content away from the notch and home indicator.
            On<iOS>().SetUseSafeArea(true);
           
        }
     
    }
}
