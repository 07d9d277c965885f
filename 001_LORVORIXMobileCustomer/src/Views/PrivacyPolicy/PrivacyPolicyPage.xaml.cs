/*
 * Loads the compiled XAML for the privacy policy page, creates its view model with the page's
 * navigation and binds the page to it, then keeps the content inside the iOS safe area.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.PrivacyPolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyPage : ContentPage
    {
        protected PrivacyPolicyPageVM _privacyPolicyPageVM;
        public PrivacyPolicyPage()
        {
            InitializeComponent();

            _privacyPolicyPageVM = new PrivacyPolicyPageVM(Navigation);
            BindingContext = _privacyPolicyPageVM;

            // This setting takes effect only when the app runs on iOS.
            On<iOS>().SetUseSafeArea(true);

        }
    }
}
