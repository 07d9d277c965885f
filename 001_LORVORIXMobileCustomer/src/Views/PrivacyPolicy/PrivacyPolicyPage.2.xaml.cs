/*
 * Builds the compiled XAML layout, then binds a view model that holds this page's navigation
 * stack, which it uses for going back.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.PrivacyPolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyPage : ContentPage
    {
        public PrivacyPolicyPage()
        {
            InitializeComponent();
            BindingContext = new PrivacyPolicyPageVM(Navigation);
        }
    }
}
