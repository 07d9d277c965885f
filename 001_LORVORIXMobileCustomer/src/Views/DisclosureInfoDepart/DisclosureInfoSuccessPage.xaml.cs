using LORVORIX.MobileCustomer.Views.ElectronicPolicy;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.DisclosureInfoDepart
{
    /// <summary>
    /// Tells the user the disclosure was saved; its button leads back to the More menu, as the
    /// e-policy success page does with the same view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisclosureInfoSuccessPage : ContentPage
    {
        public DisclosureInfoSuccessPage()
        {
            InitializeComponent();
            BindingContext = new SuccessElePolicyPageVM(Navigation);
        }
    }
}
