/*
 * Shows the outcome of a registration as a success or a failure layout. Each constructor builds
 * its own view model from the page's navigation, binds it as the page's data context and passes
 * the outcome flag to it. Only a false flag changes the controls declared in XAML, which otherwise
 * stay as declared.
 */
using LORVORIX.MobileCustomer.Helpers;
using DLToolkit.Forms.Controls;
using FFImageLoading.Forms;
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.RegisterSuccess
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class RegisterSuccessPage : ContentPage
    {

        protected RegisterSuccessPageVM registerSuccessPageVM;
        protected bool flagCheck = false;
        public RegisterSuccessPage()
        {
            this.InitializeComponent();
            this.registerSuccessPageVM = new RegisterSuccessPageVM(this.Navigation);
            this.BindingContext = registerSuccessPageVM;
            // The parameterless constructor sets the view model's flag to true but leaves this
            // page's own flag at its default of false.
            registerSuccessPageVM.FlagCheck = true;
            this.On<iOS>().SetUseSafeArea(true);

        }
        public RegisterSuccessPage(bool _flag)
        {
            this.InitializeComponent();
            this.registerSuccessPageVM = new RegisterSuccessPageVM(this.Navigation);
            this.BindingContext = registerSuccessPageVM;
            this.flagCheck = _flag;
            registerSuccessPageVM.FlagCheck = _flag;
            this.On<iOS>().SetUseSafeArea(true);
            // On failure, the image is replaced, both success labels and the success button are
            // hidden, and the failure label and button are shown.
            if (!flagCheck)
            {
                imgStatus.Source = ImageSource.FromFile("Teltavio_Logo.png");
                lbSuccess1.IsVisible = false;
                lbSuccess2.IsVisible = false;
                lbFail.IsVisible = true;
                btnSuccess.IsVisible = false;
                btnFail.IsVisible = true;

            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

        }
    }
}
