/*
 * Sets up the page shown after a password change: it binds a view model that holds the page's
 * navigation, then picks the button caption from a shared flag, using the login caption for the
 * forgot-password flow and the return-to-settings caption otherwise.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.ChangePassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuccessChangePWPage : ContentPage
    {
        protected SuccessChangePWPageVM successChangePWPageVM;
        public SuccessChangePWPage()
        {
            InitializeComponent();

            successChangePWPageVM = new SuccessChangePWPageVM(Navigation);
            BindingContext = successChangePWPageVM;

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            // The flag is read once, when the page is built, so the caption will not change later
            // if the flag does.
            if (Helpers.Constants.ForgotPassFlag)
            {
                successChangePWPageVM.NameBtn = AppResource.LabelLoginMyFusion;
            }
            else
            {
                successChangePWPageVM.NameBtn = AppResource.LabelReturnSetting;
            }
            
        }
    }
}
